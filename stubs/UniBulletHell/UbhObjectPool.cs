// Stand-in for the Uni Bullet Hell asset's bullet pool: bullets are kept per prefab, reused when
// released, and parented under the pool's object.
using System.Collections.Generic;
using UnityEngine;

public class UbhObjectPool : UbhSingletonMonoBehavior<UbhObjectPool>
{
    private readonly Dictionary<GameObject, List<UbhBullet>> freeBullets = new Dictionary<GameObject, List<UbhBullet>>();
    private readonly List<UbhBullet> activeBullets = new List<UbhBullet>();

    /// <summary>
    /// Bullets handed out and not yet released.
    /// </summary>
    public List<UbhBullet> GetActiveBullets()
    {
        activeBullets.RemoveAll(b => b == null);
        return activeBullets;
    }

    /// <summary>
    /// Reuses a released bullet of this prefab (unless forceInstantiate) or instantiates one, puts
    /// it at position, activates it and tracks it. Null if the prefab has no UbhBullet.
    /// </summary>
    public UbhBullet GetBullet(GameObject prefab, Vector3 position, bool forceInstantiate = false)
    {
        if (prefab == null)
        {
            return null;
        }

        List<UbhBullet> free;
        if (!freeBullets.TryGetValue(prefab, out free))
        {
            free = new List<UbhBullet>();
            freeBullets[prefab] = free;
        }

        UbhBullet bullet = null;
        while (!forceInstantiate && bullet == null && free.Count > 0)
        {
            bullet = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
        }

        if (bullet == null)
        {
            GameObject go = Instantiate(prefab, transform);
            bullet = go.GetComponent<UbhBullet>();
            if (bullet == null)
            {
                Debug.LogError("UbhObjectPool: prefab " + prefab.name + " has no UbhBullet component.");
                Destroy(go);
                return null;
            }
            bullet.poolPrefab = prefab;
        }

        bullet.transform.position = position;
        bullet.releaseAt = -1f;
        bullet.inUse = true;
        bullet.gameObject.SetActive(true);
        activeBullets.Add(bullet);
        // The manager moves the active bullets each frame; make sure one exists.
        UbhBulletManager manager = UbhSingletonMonoBehavior<UbhBulletManager>.instance;
        return bullet;
    }

    /// <summary>
    /// Deactivates the bullet and keeps it for reuse, or destroys it. Releasing twice is harmless.
    /// </summary>
    public void ReleaseBullet(UbhBullet bullet, bool destroy = false)
    {
        if (bullet == null)
        {
            return;
        }

        bool wasActive = activeBullets.Remove(bullet);
        bullet.inUse = false;
        bullet.releaseAt = -1f;
        if (destroy)
        {
            Destroy(bullet.gameObject);
            return;
        }

        bullet.gameObject.SetActive(false);
        List<UbhBullet> free;
        if (wasActive && bullet.poolPrefab != null && freeBullets.TryGetValue(bullet.poolPrefab, out free))
        {
            free.Add(bullet);
        }
    }
}
