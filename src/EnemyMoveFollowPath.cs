/*
 * Enemy that travels along a spline. InitInfor scales its health, move speed and bullet speed from
 * wave, game-mode and global settings. InitPath hands a spline to a SplineAnimator, and every Move
 * steps that animator and copies the body rotation onto an optional shadow transform. InitPath
 * reads moveSpeed, so the wave speed bonus only reaches the animator if InitInfor ran first.
 */
using UnityEngine;
using SkyForce;

public class EnemyMoveFollowPath : EnemyController
{
    [SerializeField]
    private Transform transShadowEnemy;

    public override void InitInfor(InfoWave infoWave)
    {
        base.InitInfor(infoWave);
        if (infoWave.HPBonus != 0)
        {
            // Wave bonuses are fractions added on top, so HPBonus 0.5 turns hp 100 into 150.
            hp += hp * infoWave.HPBonus;
        }

        hp += HpBonusByMode(hp);
        if (Singleton<GameManager>.Instance.profileUser.IsPlayingPvp()) {
            // At most one mode multiplier applies, and PvP is checked first, so it wins over the
            // selected game mode.
            hp *= ServerConfigManager.Instance.Config.genaralConfig.hp0;
        } else if (Singleton<GameManager>.Instance.profileUser.GetCurrentGameModeSelect() == GameMode.Endless) {
            hp *= ServerConfigManager.Instance.Config.genaralConfig.hp1;
        } else if (Singleton<GameManager>.Instance.profileUser.GetCurrentGameModeSelect() == GameMode.BossMode) {
            hp *= ServerConfigManager.Instance.Config.genaralConfig.hp5;
        }
        hp =  hp * Singleton<GameController>.Instance.GetHpBonus();
        // hpMax is fixed only after every multiplier, so percentage-based damage such as the
        // bomb's works on the scaled value.
        hpMax = hp;
        if (infoWave.pathSpeed != 0)
        {
            moveSpeed += moveSpeed * infoWave.pathSpeed;
        }
        if (infoWave.BulletSpeedBonus != 0)
        {
            bulletSpeed += bulletSpeed * infoWave.BulletSpeedBonus;
        }
        bulletSpeed += BulletSpeedBonusByMode(bulletSpeed);
        shootPercent += ShotPercentBonusByMode();
    }

    public virtual void InitPath(Spline path, WrapMode wrapMode)
    {
        // Reuses an existing animator on re-init instead of adding a second component.
        if (splineAnimator == null)
        {
            splineAnimator = gameObject.AddComponent<SplineAnimator>();
        }
        splineAnimator.speed = moveSpeed;
        splineAnimator.spline = path;
        splineAnimator.Init(wrapMode, rotationEnemy, true);
    }

    protected override void Move(Vector3 dir)
    {
        base.Move(dir);
        splineAnimator.UpdateSpline();
        if (transShadowEnemy == null)
            return;

        SetRotationShadow(rotationEnemy.eulerAngles);
    }

    void SetRotationShadow(Vector3 v3Rotation)
    {
        transShadowEnemy.eulerAngles = v3Rotation;
    }
}
