/*
 * Boss action that eases the two small guns to (-2, 0) and (2, 0) with a one-second smoothing time
 * and, once both have arrived, switches the gun state machine to state 1.
 */
using UnityEngine;

public class GunSmallMoveStart : FSMActionBoss
{
 private Vector3 targetL;
 private Vector3 targetR;
 private Miniboss1Zone9Controller _enemyController;
 private bool isLeftCompleted;
 private bool isRightCompleted;

 public override void OnEnter()
 {
  isLeftCompleted = false;
  isRightCompleted = false;
  _enemyController = (Miniboss1Zone9Controller) enemyController;
  _enemyController.moveLineGunSmallLeft.SetupBeforMove();
  _enemyController.moveLineGunSmallRight.SetupBeforMove();
  base.OnEnter();
  targetL = new Vector3(-2, 0, 0);
  targetR = new Vector3(2, 0, 0);
 }

 public override void OnUpdate()
 {
  base.OnUpdate();
  _enemyController.moveLineGunSmallLeft.MoveToTargetWithTime(_enemyController.listGunSmalll[1].transform, targetL,1,OnMoveCompletedGunL);
  _enemyController.moveLineGunSmallRight.MoveToTargetWithTime(_enemyController.listGunSmalll[0].transform, targetR,1,OnMoveCompletedGunR);
        if(isLeftCompleted && isRightCompleted)
        {
            _enemyController.fsmGunSmallBoss.ChangeToStateId(1);
            // Clearing the left flag stops the switch from repeating, since both movers stay
            // finished and no longer call back.
            isLeftCompleted = false;
        }
 }

 void OnMoveCompletedGunL()
 {
  isLeftCompleted = true;
 }

 void OnMoveCompletedGunR()
 {
  isRightCompleted = true;
 }
}
