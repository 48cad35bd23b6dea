/*
 * Straight-moving rocket enemy that only changes its explosion, spawning the Sky3 effect at its
 * position.
 */
using UnityEngine;
using SkyForce;

public class EnemyRocketSlow : EnemyMoveStraight
{
    public override void FXExploision()
    {
        Singleton<GameController>.Instance.poolController.SpawnFXExloision(this.transform.position, TypeEffectExploision.EffectE_xploision_Enemy_Sky3);
    }
}
