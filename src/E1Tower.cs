/*
 * An EnemyE2 whose explosion spawns the pooled water explosion effect at its position.
 */
using SkyForce;
using UnityEngine;

public class E1Tower : EnemyE2
{
    public override void FXExploision()
    {
        GameController.Instance.poolController.SpawnFXExloision(transform.position, TypeEffectExploision.EffectE_xploision_Enemy_Water2);
    }
}
