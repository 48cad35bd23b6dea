using UnityEngine;

/// <summary>
/// Fires an enemy's UbhBaseShot patterns. The shots sit under the enemy, so their bullets take
/// the enemy's atk (UbhBaseShot finds the owner above it).
/// </summary>
public abstract class BaseBulletController : MonoBehaviour
{
    protected EnemyController enemy;
    /// <summary>True: the shots fly at the enemy's bullet speed; false: at their own.</summary>
    protected bool isEnemyBulletSpeed;

    public void InitBullet(EnemyController enemy, bool isEnemyBulletSpeed = true)
    {
        this.enemy = enemy;
        this.isEnemyBulletSpeed = isEnemyBulletSpeed;
    }

    public abstract void Shoot();

    protected void Fire(UbhBaseShot shot)
    {
        if (shot == null)
        {
            return;
        }
        // Read at each shot, so the enemy's scaled speed counts whenever InitBullet ran.
        if (isEnemyBulletSpeed && enemy != null && enemy.bulletSpeed > 0)
        {
            shot.m_bulletSpeed = enemy.bulletSpeed;
        }
        shot.Shot();
    }
}
