/*
 * Boss action that flies each small gun along its own chain of waypoints around the screen edges,
 * firing a spread partway round, then parks both guns and switches the gun state machine to state
 * 2. Each arrival callback rewrites that gun's target, rearms its mover and advances that gun's
 * own StateMove, so the two chains run independently. OnUpdate moves both guns at 2 units per
 * second and eases their tilt toward the current angle. The handoff waits until both chains have
 * reached Finish and arrived once more.
 */
using UnityEngine;

public class GunOutScreenAction : FSMActionBoss
{
   private enum StateMove
   {
    MoveStart,
    MoveIn,
    MoveAttack,
    MoveOut,
    MoveEnd,
    Finish,
   } 
  private Miniboss1Zone9Controller _enemyController;
  private Vector3 targetLeft;
  private Vector3 targetRight;
  private bool isGunLeftMoveFinished;
  private bool isGunRightMoveFinished;
  private StateMove currentStateGunLeft;
  private  StateMove currentStateGunRight;
  private float currentAngleLeft;
  private  float currentAngleRight;

  /// <summary>
  /// Starting tilt of each gun in degrees around Z; both are set to 0 on the final leg so the guns
  /// level out while parking.
  /// </summary>
  private float angleGunLeft = 42;
  private float angleGunRight = -42;
  public override void OnEnter()
  {
   isGunLeftMoveFinished = false;
   isGunRightMoveFinished = false;
    _enemyController = (Miniboss1Zone9Controller) enemyController;
    currentStateGunLeft = StateMove.MoveStart;
    currentStateGunRight = StateMove.MoveStart;
    targetLeft = new Vector3(-4.02f, 4.4f, 0);
    targetRight = new Vector3(4.02f, 4.4f, 0);
    _enemyController.moveLineGunSmallLeft.SetupBeforMove();
    _enemyController.moveLineGunSmallRight.SetupBeforMove();
    base.OnEnter();
    this.currentAngleLeft = angleGunLeft;
    currentAngleRight = angleGunRight;
  }

  public override void OnUpdate()
  {
    base.OnUpdate();
    _enemyController.moveLineGunSmallLeft.MoveToTargetWithSpeed(_enemyController.listGunSmalll[1].transform,targetLeft
    ,2,OnMoveCompletedGunLeft);
    _enemyController.moveLineGunSmallRight.MoveToTargetWithSpeed(_enemyController.listGunSmalll[0].transform,
    targetRight,2,OnMoveCompletedGunRight);
    // Clearing one flag is enough to make the handoff run once, because both movers stay finished
    // after their last arrival.
    if (isGunLeftMoveFinished && isGunRightMoveFinished)
    {
      isGunLeftMoveFinished = false;
      _enemyController.fsmGunSmallBoss.ChangeToStateId(2);
      
    }
    // The Lerp factor is 5 × deltaTime, so at 60 fps each frame closes about 8% of the remaining
    // angle.
    _enemyController.RotationFollowTarget(currentAngleLeft,_enemyController.listGunSmalll[1].transform,5);
    _enemyController.RotationFollowTarget(currentAngleRight,_enemyController.listGunSmalll[0].transform,5);
    
  }

  public override void OnExit()
  {
    base.OnExit();
    
  }

  void OnMoveCompletedGunLeft()
  {
        switch (currentStateGunLeft)
        {
            case StateMove.MoveStart:
                // Left chain: (-4.02, 4.4), a jump to (-4.02, -5), then (-3.14, -5), up to (-3.14,
                // 5) where it fires, across to (-4.02, 5), and finally (-3, 1).
                targetLeft.y = -5;
                // The gun is placed on its new target directly, so the next frame already counts
                // as an arrival and moves the chain on from MoveIn.
                _enemyController.listGunSmalll[1].transform.position = targetLeft;
                currentStateGunLeft = StateMove.MoveIn;
                _enemyController.moveLineGunSmallLeft.SetupBeforMove();
                break;
            case StateMove.MoveIn:
                targetLeft.x = -3.14f;
                _enemyController.moveLineGunSmallLeft.SetupBeforMove();
                currentStateGunLeft = StateMove.MoveAttack;
                break;
            case StateMove.MoveAttack:
                targetLeft.y = 5;
                _enemyController.moveLineGunSmallLeft.SetupBeforMove();
                currentStateGunLeft = StateMove.MoveOut;
                Shoot();
                break;
            case StateMove.MoveOut:
                targetLeft.x = -4.02f;
                _enemyController.moveLineGunSmallLeft.SetupBeforMove();
                currentStateGunLeft = StateMove.MoveEnd;
                break;
            case StateMove.MoveEnd:
                targetLeft = new Vector3(-3,1,0);
                _enemyController.moveLineGunSmallLeft.SetupBeforMove();
                currentStateGunLeft = StateMove.Finish;
                currentAngleLeft = 0;
                break;
            case StateMove.Finish:
                isGunLeftMoveFinished = true;
                break;

        }
  }

  void OnMoveCompletedGunRight()
  {
        switch (currentStateGunRight)
        {
            case StateMove.MoveStart:
                currentStateGunRight = StateMove.MoveIn;
                _enemyController.moveLineGunSmallRight.SetupBeforMove();
                // Right chain: (4.02, 4.4), then (3.14, 4.4) where it fires, down to (3.14, -5),
                // across to (4.02, -5), a jump to (4.02, 5), and finally (3, 1).
                targetRight.x = 3.14f;
                break;
            case StateMove.MoveIn:
                // The target stays the same here, so the next frame arrives at once and the
                // MoveAttack case sends the gun down.
                _enemyController.moveLineGunSmallRight.SetupBeforMove();
                currentStateGunRight = StateMove.MoveAttack;
                Shoot();
                break;
            case StateMove.MoveAttack:
                targetRight.y = -5;
                _enemyController.moveLineGunSmallRight.SetupBeforMove();
                currentStateGunRight = StateMove.MoveOut;
                break;
            case StateMove.MoveOut:
                targetRight.x = 4.02f;
                _enemyController.moveLineGunSmallRight.SetupBeforMove();
                currentStateGunRight = StateMove.MoveEnd;
                break;
            case StateMove.MoveEnd:
                _enemyController.listGunSmalll[0].transform.position = new Vector3(4.02f, 5, 0);
                targetRight = new Vector3(3,1,0);
                _enemyController.moveLineGunSmallRight.SetupBeforMove();
                currentStateGunRight = StateMove.Finish;
                currentAngleRight = 0;
                break;
            case StateMove.Finish:
                isGunRightMoveFinished = true;
                break;

        }
  }

  void Shoot()
  {
      // Fires wave 1 of guns 5 to 8; each chain calls this once, so the spread goes off twice per
      // run.
      for (int i = 5; i < 9; i++)
      {
          var bulletGun1 = (MultiBulletController) _enemyController.listGuns[i].bulletController;
          bulletGun1.listWave[1].Shot(); 
      }
  }
}
