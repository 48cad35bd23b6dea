/*
 * Boss action that fires gun 4 once on entry and, three seconds later, has the controller draw the
 * next body attack from its shuffle bag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunHeadAttackAction :FSMActionBoss
{
    private Miniboss1Zone9Controller _enemyController;
    public override void OnEnter()
    {
        base.OnEnter();
        _enemyController = (Miniboss1Zone9Controller) enemyController;
         StartCoroutine(ChangeState());
         _enemyController.listGuns[4].bulletController.Shoot();
    }

    private IEnumerator ChangeState()
    {
        yield return new WaitForSeconds(3);
        _enemyController.ChangeStateBodyAttack();
    }
}
