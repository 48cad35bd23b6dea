/*
 * Boss action that fires guns 0 and 1 once on entry and, three seconds later, has the controller
 * draw the next random body attack; its per-frame update adds nothing to the base.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunOutAttackAction : FSMActionBoss
{
    private Miniboss1Zone9Controller _enemyController;
    
    public override void OnEnter()
    {
        base.OnEnter();
        
        // The controller cast is cached on the first entry.
        if (_enemyController == null)
        {
            _enemyController = (Miniboss1Zone9Controller) enemyController;
        }
        _enemyController.listGuns[0].bulletController.Shoot();
        _enemyController.listGuns[1].bulletController.Shoot();
       
        StartCoroutine(ChangeState());
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        
    }

    IEnumerator ChangeState()
    {
        yield return new WaitForSeconds(3);
        _enemyController.ChangeStateBodyAttack();
    }
}
