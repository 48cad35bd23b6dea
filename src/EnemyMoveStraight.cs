/*
 * Enemy that flies straight down at moveSpeed. Its health, speed and bullet scaling matches the
 * path enemy, except that a null wave skips the wave bonuses while the mode and global multipliers
 * still apply.
 */
using UnityEngine;
using SkyForce;

public class EnemyMoveStraight : EnemyController
{
    public override void InitInfor(InfoWave infoWave)
    {
        base.InitInfor(infoWave);
        // With a null wave, hp goes into the mode bonus unchanged from its base value.
        if(infoWave != null)
        {
            if (infoWave.HPBonus != 0)
            {
                hp += hp * infoWave.HPBonus;
            }
        }
        hp += HpBonusByMode(hp);
        if(Singleton<GameManager>.Instance.profileUser.IsPlayingPvp()) {
            hp *= ServerConfigManager.Instance.Config.genaralConfig.hp0;
        } else if (Singleton<GameManager>.Instance.profileUser.GetCurrentGameModeSelect() == GameMode.Endless) {
            hp *= ServerConfigManager.Instance.Config.genaralConfig.hp1;
        } else if (Singleton<GameManager>.Instance.profileUser.GetCurrentGameModeSelect() == GameMode.BossMode) {
            hp *= ServerConfigManager.Instance.Config.genaralConfig.hp5;
        }
        // The global bonus from GameController is applied last, on top of the mode multiplier.
        hp =  hp * Singleton<GameController>.Instance.GetHpBonus();
        hpMax = hp;
        if(infoWave != null)
        {
            if (infoWave.pathSpeed != 0)
            {
                moveSpeed += moveSpeed * infoWave.pathSpeed;
            }
            if (infoWave.BulletSpeedBonus != 0)
            {
                bulletSpeed += bulletSpeed * infoWave.BulletSpeedBonus;
            }
        }
        bulletSpeed += BulletSpeedBonusByMode(bulletSpeed);
        shootPercent += ShotPercentBonusByMode();
    }

    protected override void Move(Vector3 dir)
    {
        base.Move(dir);

        // Translate defaults to local space, so this moves down along the object's own axes, and
        // moveSpeed already includes any wave speed bonus.
        transform.Translate(Vector3.down * moveSpeed * Time.deltaTime);
    }
}
