/*
 * FSM action that fires the first hand's full volley five times in the same frame, sets the
 * gun-shoot animation flag and, after five seconds, asks the controller for its next state; the
 * flag is cleared on exit. Init must run before OnEnter, because every method uses the controller
 * it stores.
 */
using System.Collections;
using System.Collections.Generic;
using Common.FSM;
using UnityEngine;

public class Hand1AttackAction : FSMAction
{
    private MinibossQ1Controller _controller;
    public Hand1AttackAction(FSMState owner) : base(owner)
    {
    }

    public void Init(MinibossQ1Controller q1)
    {
        this._controller = q1;
    }
    public override void OnEnter()
    {
        base.OnEnter();
        Hand1Attack();
        _controller.StartCoroutine(ChangeState());
        _controller.animatorController.SetBool("isGunShoot", true);
    }

    public override void OnExit()
    {
        base.OnExit();
        _controller.animatorController.SetBool("isGunShoot", false);
    }

    private void Hand1Attack()
    {
        var hand1 = (PartHand1) _controller.listGuns[0];
        for (int i = 0; i < 5; i++)
        {
            hand1.HandAttack();
        }
    }

    private IEnumerator ChangeState()
    {
       yield return new WaitForSeconds(5);
       _controller.ChangeState();
    }
}
