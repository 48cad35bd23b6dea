// Stand-in for the Uni Bullet Hell asset's bullet manager: each engine frame (Engine.OnFrame) it
// moves the active bullets and releases those past their auto-release time or off screen.
using System.Collections.Generic;
using UnityEngine;

public class UbhBulletManager : UbhSingletonMonoBehavior<UbhBulletManager>
{
    /// <summary>World units beyond the camera's view before a bullet counts as off screen.</summary>
    private const float ScreenMargin = 1f;

    private void OnEnable()
    {
        Engine.OnFrame -= UpdateBullets;
        Engine.OnFrame += UpdateBullets;
    }

    private void OnDisable()
    {
        Engine.OnFrame -= UpdateBullets;
    }

    /// <summary>
    /// Releases every enemy bullet still in flight.
    /// </summary>
    public void RemoveAllBulletAppear()
    {
        UbhObjectPool pool = UbhSingletonMonoBehavior<UbhObjectPool>.instance;
        foreach (UbhBullet bullet in new List<UbhBullet>(pool.GetActiveBullets()))
        {
            if (bullet.isEnemyBullet)
            {
                pool.ReleaseBullet(bullet);
            }
        }
    }

    private void UpdateBullets()
    {
        if (this == null || !enabled || !gameObject.activeInHierarchy)
        {
            Engine.OnFrame -= UpdateBullets;
            return;
        }

        UbhObjectPool pool = UbhSingletonMonoBehavior<UbhObjectPool>.instance;
        Camera cam = Camera.main;
        foreach (UbhBullet bullet in new List<UbhBullet>(pool.GetActiveBullets()))
        {
            if (bullet == null || !bullet.inUse || !bullet.gameObject.activeInHierarchy)
            {
                continue;
            }

            bullet.UpdateMove();
            if (!bullet.inUse)
            {
                continue;
            }

            if ((bullet.releaseAt >= 0f && Time.time >= bullet.releaseAt) || IsOffScreen(cam, bullet.transform.position))
            {
                pool.ReleaseBullet(bullet);
            }
        }
    }

    private static bool IsOffScreen(Camera cam, Vector3 position)
    {
        if (cam == null)
        {
            return false;
        }

        float halfHeight = cam.orthographicSize + ScreenMargin;
        float halfWidth = cam.orthographicSize * cam.aspect + ScreenMargin;
        Vector3 center = cam.transform.position;
        return Mathf.Abs(position.x - center.x) > halfWidth || Mathf.Abs(position.y - center.y) > halfHeight;
    }
}
