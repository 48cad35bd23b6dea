/*
 * FSM action that triggers the second hand once, keeps the rocket animation flag set while the
 * action runs and, after four seconds, asks the controller for its next state. Init must be called
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using Common.FSM;
using UnityEngine;

public class Hand2AttackAction : FSMAction
{
    private MinibossQ1Controller _controller;
    public Hand2AttackAction(FSMState owner) : base(owner)
    {
    }
    public void Init(MinibossQ1Controller q1)
    {
        this._controller = q1;
    }
    public override void OnEnter()
    {
        base.OnEnter();
        Hand2Attack();
        _controller.StartCoroutine(ChangeState());
        _controller.animatorController.SetBool("isGunRocket", true);
    }

    public override void OnExit()
    {
        base.OnExit();
        _controller.animatorController.SetBool("isGunRocket", false);
    }

    private void Hand2Attack()
    {
        // The cast to PartHand1 also accepts a PartHand2, whose overriding Shoot then fires its
        // waves 0.3 s apart.
        var hand1 = (PartHand1) _controller.listGuns[1];
             hand1.HandAttack();
    }
    private IEnumerator ChangeState()
    {
        yield return new WaitForSeconds(4);
        _controller.ChangeState();
    }
}
