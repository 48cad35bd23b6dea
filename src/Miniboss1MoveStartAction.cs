/*
 * Boss entry action that eases the body to the origin with a smoothing time of 1, then up to (0,
 * 3.5) with 0.6 while the transform animation plays, and only then starts combat: the first random
 * body attack, the side-to-side drift and the gun state machine at state 0. The completion
 * callback both switches the target and advances the phase.
 */
using UnityEngine;
public class Miniboss1MoveStartAction : FSMActionBoss
{
   private Vector3 target;
  private Miniboss1Zone9Controller _enemyController;
  private enum StateMove
  {
     MoveStart,
     MoveBack,
  }

  private StateMove state;
  public override void OnEnter()
  {
     base.OnEnter();
     this.target = Vector3.zero;
     _enemyController = (Miniboss1Zone9Controller) enemyController;
     state = StateMove.MoveStart;
  }

  public override void OnUpdate()
  {
     base.OnUpdate();
     switch (this.state)
     {
        case StateMove.MoveStart:
          _enemyController.moveLine.MoveToTargetWithTime(_enemyController.transform,target,1,OnMoveCompleted);
           break;
        case StateMove.MoveBack:
           _enemyController.moveLine.MoveToTargetWithTime(_enemyController.transform,target,0.6f,OnMoveCompleted);
           break;
     }
  }

  void OnMoveCompleted()
  {
     switch (this.state)
     {
        case StateMove.MoveBack:
           _enemyController.ChangeStateBodyAttack();
           _enemyController.isMoveRandom = true;
           _enemyController.SetTargetMove();
           _enemyController.fsmGunSmallBoss.StartState(0);
           break;
        case StateMove.MoveStart:
           state = StateMove.MoveBack;
           // Rearming is needed because the mover stays finished after the first arrival.
           _enemyController.moveLine.SetupBeforMove();
           target = new Vector3(0, 3.5f, 0);
           _enemyController.animatorBodyAttack.SetTrigger("transform");
           break;
     }
  }
}
