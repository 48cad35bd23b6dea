/*
 * FSM action that drops five pooled bullets straight down from the third hand's shoot points, all
 * of one randomly chosen type, sets the gun-shoot animation flag and, after four seconds, asks the
 * controller for its next state. Damage is read once in Init, which must run before OnEnter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common.FSM;
using UnityEngine;

public class Hand3AttackAction : FSMAction
{
    private MinibossQ1Controller _controller;
    private TypeHand3Attack type;
    private float dmg;
    public Hand3AttackAction(FSMState owner) : base(owner)
    {
    }
    public void Init(MinibossQ1Controller q1)
    {
        this._controller = q1;
        dmg = _controller.dmgHand3;
    }
    public override void OnEnter()
    {
        base.OnEnter();
        // The int overload excludes its maximum, so the type index is 0 or 1.
        type = (TypeHand3Attack) UnityEngine.Random.Range(0, 2);
        Hand3Shoot();
        _controller.StartCoroutine(ChangeState());
        _controller.animatorController.SetBool("isGunShoot", true);
    }

    public override void OnExit()
    {
        base.OnExit();
        _controller.animatorController.SetBool("isGunShoot", false);
    }
    
    private void Hand3Shoot()
    {
        // When the game is not in action no bullets spawn, but the state change that OnEnter
        // started still happens.
        if(Singleton<GameController>.Instance.isActionIngame == false){
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            var bullet = Singleton<GameController>.Instance.poolController.SpawnBulletHand3Q1(_controller.listTransPosShootHand3[i].position);
            // The int overload is used here too, so each bullet gets a speed of 4, 5 or 6.
            float speedBullet = UnityEngine.Random.Range(4, 7);
            if (this.type == TypeHand3Attack.C)
            {
                bullet.Init(Vector2.down, true, speedBullet, BulletGunSmallMiniBossG1.TypeBullet.C);
                bullet.SetUpInfo(dmg);
            }else if (this.type == TypeHand3Attack.X_GunSmall)
            {
                bullet.Init(Vector2.down, true, speedBullet, BulletGunSmallMiniBossG1.TypeBullet.X);
                bullet.SetUpInfo(dmg);
            }
        }
    }

    private IEnumerator ChangeState()
    {   
        yield return new WaitForSeconds(4);
        _controller.ChangeState();
    }
}
