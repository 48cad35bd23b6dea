/*
 * Hand part whose shot fires every wave of its multi-bullet controller at once, only while the
 * game is in action; its explosion also scales the arm to zero to hide it.
 */
using SkyForce;
using UnityEngine;

public class PartHand1 : PartEnemy
{
    [SerializeField]
    private Transform transArm;
    public override void UpdateEnemy(Vector3 dir)
    {
    
    }

    protected override void Shoot()
    {
        // bulletController must be a MultiBulletController, or this cast throws.
        var multiBulletController = (MultiBulletController) bulletController;
        for (int i = 0; i < multiBulletController.listWave.Count; i++)
        {
            multiBulletController.listWave[i].Shot();
        }
    }
    
    public virtual void HandAttack()
    {
        if (Singleton<GameController>.Instance.isActionIngame == false)
        {
            return;
        }
        Shoot();
        
    }
    public override void FXExploision()
    {
        Singleton<GameController>.Instance.poolController.SpawnFXExloision(this.transform.position,TypeEffectExploision.EffectE_xploision_Enemy_Sky3);
        transArm.localScale = Vector3.zero;
    }

}
