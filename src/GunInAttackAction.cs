/*
 * Boss action that fires guns 2 and 3 once on entry and, three seconds later, has the controller
 * draw the next body attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunInAttackAction  : FSMActionBoss
{
    private Miniboss1Zone9Controller _controller;
    public override void OnEnter()
    {
        // The cast runs only on the first entry, and its result is reused on later entries.
        if (_controller == null)
        {
            _controller = (Miniboss1Zone9Controller) enemyController;
        }
        _controller.listGuns[2].bulletController.Shoot();
        _controller.listGuns[3].bulletController.Shoot();
        
        base.OnEnter();
        StartCoroutine(ChangeState());
        
    }

    IEnumerator ChangeState()
    {
        yield return new WaitForSeconds(3);
        _controller.ChangeStateBodyAttack();
    }
}
