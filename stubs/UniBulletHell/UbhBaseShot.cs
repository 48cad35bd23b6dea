// Stand-in for the Uni Bullet Hell asset's shot base: a shot takes bullets of m_bulletPrefab from
// the pool and fires them; the bullets belong to the nearest EnemyController or BaseShip above
// the shot in the hierarchy (its side and atk come from there).
using UnityEngine;
using UnityEngine.Events;

public abstract class UbhBaseShot : UbhMonoBehaviour
{
    public GameObject m_bulletPrefab;
    public int m_bulletNum = 10;
    public float m_bulletSpeed = 2f;
    /// <summary>Seconds after which a fired bullet is released; 0 = only by hit or leaving the screen.</summary>
    public float m_autoReleaseTime = 10f;
    public UnityEvent m_shotFiredCallbackEvents = new UnityEvent();
    public UnityEvent m_shotFinishedCallbackEvents = new UnityEvent();

    protected bool m_shooting;

    public abstract void Shot();

    /// <summary>
    /// A shot cut off by its object going inactive (its coroutine stops) can fire again later.
    /// </summary>
    protected virtual void OnDisable()
    {
        m_shooting = false;
    }

    /// <summary>
    /// Called after each fired line of bullets.
    /// </summary>
    protected void FiredShot()
    {
        m_shotFiredCallbackEvents.Invoke();
    }

    /// <summary>
    /// Ends the shot, so Shot() can fire again.
    /// </summary>
    public void FinishedShot()
    {
        m_shooting = false;
        m_shotFinishedCallbackEvents.Invoke();
    }

    protected UbhBullet GetBullet(Vector3 position, Quaternion rotation, bool forceInstantiate = false)
    {
        if (m_bulletPrefab == null)
        {
            Debug.LogWarning("Cannot generate a bullet because BulletPrefab is not set.");
            return null;
        }

        UbhBullet bullet = UbhSingletonMonoBehavior<UbhObjectPool>.instance.GetBullet(m_bulletPrefab, position, forceInstantiate);
        if (bullet != null)
        {
            bullet.transform.rotation = rotation;
        }
        return bullet;
    }

    /// <summary>
    /// Inits the bullet with the shot's owner, then sends it off at speed along angle (degrees,
    /// 0 = up, counter-clockwise).
    /// </summary>
    protected virtual void ShotBullet(UbhBullet bullet, float speed, float angle)
    {
        if (bullet == null)
        {
            return;
        }

        for (Transform t = transform; t != null; t = t.parent)
        {
            EnemyController enemy = t.gameObject.GetComponent<EnemyController>();
            BaseShip ship = t.gameObject.GetComponent<BaseShip>();
            if (enemy != null || ship != null)
            {
                bullet.Init(enemy != null ? (Object)enemy : ship);
                break;
            }
        }
        bullet.Shoot(speed, angle);
    }

    protected void AutoReleaseBullet(UbhBullet bullet)
    {
        if (bullet != null && bullet.inUse && m_autoReleaseTime > 0f)
        {
            bullet.releaseAt = Time.time + m_autoReleaseTime;
        }
    }
}
