/*
 * Straight-moving enemy that binds its BulletController to itself on init and fires it when it
 * dies, so its bullets come out at the death position.
 */
using UnityEngine;
using SkyForce;

public class EnemyBlast8Direction : EnemyMoveStraight
{ 
    [SerializeField]
    BulletController buletController;

    public override void InitInfor(InfoWave infoWave)
    {
        base.InitInfor(infoWave);

        buletController.InitBullet(this);
    }

    protected override void Die()
    {
        buletController.Shoot();
        base.Die();
    }

    public override void FXExploision()
    {
        Singleton<GameController>.Instance.poolController.SpawnFXExloision(this.transform.position, TypeEffectExploision.EffectE_xploision_Enemy_Sky3);
    }
}
