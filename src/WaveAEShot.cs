using UnityEngine;

/// <summary>
/// A ship weapon wave. Every bullet it takes from the pool is given to its ship (UbhBullet.Init), so
/// a ShipBullet carries the ship's Damage. On its own it fires m_bulletNum bullets straight up, in
/// lanes laneSpace apart centred on the wave; subclasses such as WaveAE3Special shoot their own way.
/// </summary>
public class WaveAEShot : UbhBaseShot
{
    public bool isAELeft;

    [SerializeField] private float laneSpace = 0.25f;

    protected BaseShip ship;
    protected bool isLobby;

    public void Init(BaseShip ship, bool isLobby)
    {
        this.ship = ship;
        this.isLobby = isLobby;
    }

    public override void Shot()
    {
        if (m_bulletNum <= 0 || m_bulletSpeed <= 0f)
        {
            return;
        }
        float firstX = -(m_bulletNum - 1) * laneSpace / 2f;
        for (int i = 0; i < m_bulletNum; i++)
        {
            UbhBullet bullet = GetBullet(transform.position + new Vector3(firstX + i * laneSpace, 0f, 0f), Quaternion.identity, false);
            if (bullet == null)
            {
                break;
            }
            // UBH angles: 0 is up, 180 is down.
            ShotBullet(bullet, m_bulletSpeed, 0f);
            AutoReleaseBullet(bullet);
        }
        FiredShot();
        FinishedShot();
    }

    /// <summary>
    /// The pool's bullet, initialised with this wave's ship (when it has one). An AE2Bullet then
    /// follows the nearest enemy's collider; an AE3Bullet gets its burst wave ready.
    /// </summary>
    protected new UbhBullet GetBullet(Vector3 position, Quaternion rotation, bool forceInstantiate = false)
    {
        UbhBullet bullet = base.GetBullet(position, rotation, forceInstantiate);
        if (bullet != null && ship != null)
        {
            bullet.Init(ship);
            if (bullet is AE2Bullet)
            {
                ((AE2Bullet)bullet).InitFollow(position, NearestEnemyCollider(position));
            }
            if (bullet is AE3Bullet)
            {
                ((AE3Bullet)bullet).Init(isLobby);
            }
        }
        return bullet;
    }

    private static Collider2D NearestEnemyCollider(Vector3 position)
    {
        Collider2D nearest = null;
        foreach (EnemyController enemy in Singleton<GameController>.Instance.listEnemy)
        {
            if (enemy.col != null && enemy.gameObject.activeInHierarchy && (nearest == null
                || (enemy.col.transform.position - position).sqrMagnitude < (nearest.transform.position - position).sqrMagnitude))
            {
                nearest = enemy.col;
            }
        }
        return nearest;
    }
}
