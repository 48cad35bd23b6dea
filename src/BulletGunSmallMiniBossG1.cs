using SkyForce;
using UnityEngine;

/// <summary>
/// Bullet of MinibossQ1's third hand. It flies along its direction, hurts the ship it touches and
/// hides itself on a hit or once it is a unit past a screen edge; PoolController hands hidden
/// bullets out again.
/// </summary>
public class BulletGunSmallMiniBossG1 : MonoBehaviour
{
    public enum TypeBullet
    {
        C,
        X,
    }

    /// <summary>The looks of each type; the one matching the type is shown.</summary>
    [SerializeField] private GameObject objTypeC;
    [SerializeField] private GameObject objTypeX;

    private Vector3 direction;
    private float speed;
    private float dmg;

    /// <summary>
    /// isRotate turns the bullet's up axis toward dir.
    /// </summary>
    public void Init(Vector2 dir, bool isRotate, float speed, TypeBullet type)
    {
        direction = new Vector3(dir.x, dir.y, 0f).normalized;
        this.speed = speed;
        if (isRotate)
        {
            transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90f);
        }
        if (objTypeC != null)
        {
            objTypeC.SetActive(type == TypeBullet.C);
        }
        if (objTypeX != null)
        {
            objTypeX.SetActive(type == TypeBullet.X);
        }
    }

    public void SetUpInfo(float dmg)
    {
        this.dmg = dmg;
    }

    private void Update()
    {
        transform.position += direction * speed * Time.deltaTime;
        if (IsOutScreen())
        {
            gameObject.SetActive(false);
        }
    }

    private bool IsOutScreen()
    {
        GameManager manager = Singleton<GameManager>.Instance;
        Vector3 pos = transform.position;
        return pos.x < manager.tranSideLeft.position.x - 1f || pos.x > manager.tranSideRight.position.x + 1f
            || pos.y < manager.tranSideBottom.position.y - 1f || pos.y > manager.tranSideTop.position.y + 1f;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        ShipController ship = other.GetComponent<ShipController>();
        if (ship == null && other.transform.parent != null)
        {
            ship = other.transform.parent.GetComponent<ShipController>();
        }
        if (ship == null)
        {
            return;
        }
        ship.HP(dmg);
        Singleton<GameController>.Instance.poolController.SpawnFXExloision(transform.position, TypeEffectExploision.Effect_Exploision_Bullet);
        gameObject.SetActive(false);
    }
}
