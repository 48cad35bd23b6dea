// Stand-in for the Uni Bullet Hell asset's bullet, with the game's customisations (owner, atk,
// enemy/player side, hit handling). Angles are degrees about Z, 0 = up, counter-clockwise; the
// bullet flies along its transform.up.
using SkyForce;
using UnityEngine;

public class UbhBullet : UbhMonoBehaviour
{
    public bool isEnemyBullet = true;
    public float atk;
    public float m_speed;
    public IHealth health;
    public Vector3 posExploision;

    internal GameObject poolPrefab;
    internal bool inUse;
    /// <summary>Time.time at which the bullet is auto-released; negative for never.</summary>
    internal float releaseAt = -1f;

    /// <summary>
    /// Takes side and damage from the shooter: an EnemyController makes an enemy bullet with the
    /// enemy's atk, a BaseShip a player bullet with the ship's Damage.
    /// </summary>
    public virtual void Init(Object character)
    {
        health = null;
        EnemyController enemy = character as EnemyController;
        BaseShip ship = character as BaseShip;
        if (enemy != null)
        {
            isEnemyBullet = true;
            atk = enemy.atk;
        }
        else if (ship != null)
        {
            isEnemyBullet = false;
            atk = ship.Damage;
        }
    }

    public virtual void UpdateMove()
    {
        transform.position += transform.up * m_speed * Time.deltaTime;
    }

    /// <summary>
    /// Plays the bullet-hit effect at posExploision through the game's pool, when a game runs.
    /// </summary>
    public virtual void ShowExploision()
    {
        GameController game = FindObjectOfType<GameController>();
        if (game != null && game.poolController != null)
        {
            game.poolController.SpawnFXExloision(posExploision, TypeEffectExploision.Effect_Exploision_Bullet);
        }
    }

    /// <summary>
    /// An enemy bullet damages the player ship it touches; a player bullet damages the nearest
    /// IHealth on the touched object or its parents (never the player ship). Either is then
    /// released; touching anything else does nothing.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (!inUse || other == null)
        {
            return;
        }

        if (isEnemyBullet)
        {
            ShipController ship = FindUp<ShipController>(other.transform);
            if (ship == null)
            {
                return;
            }
            ship.HP(atk);
        }
        else
        {
            health = FindUp<IHealth>(other.transform);
            if (health == null || health is ShipController)
            {
                return;
            }
            health.HP(atk);
            posExploision = transform.position;
            ShowExploision();
        }
        UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet(this);
    }

    internal void Shoot(float speed, float angle)
    {
        m_speed = speed;
        transform.rotation = Quaternion.Euler(0f, 0f, angle);
    }

    private static T FindUp<T>(Transform start) where T : class
    {
        for (Transform t = start; t != null; t = t.parent)
        {
            T found = t.gameObject.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
