/*
 * Boss action that brings the two small guns onto the body's build points, fixes them to the body
 * while it resumes its side-to-side drift and fires a six-shot burst, and after eight seconds
 * releases them and sends them out again. OnEnter arms both gun movers and starts the eight-second
 * timer. OnUpdate drives the current phase every frame. The two arrival callbacks record progress
 * during MoveIn, and during MoveOut the left gun's arrival switches the gun state machine to state
 * 1.
 */
using System.Collections;
using UnityEngine;

public class GunBuildAction : FSMActionBoss
{
  private Miniboss1Zone9Controller _controller;
  private bool isLeftMoveCompleted;
  private bool isRightMoveCompleted;
   private enum StateMove
   {
      MoveIn,
      MoveOut,
   } 
    private float time;
    private bool isBuild;
    private Vector3 targetLeft;
    private Vector3 targetRight;
    private StateMove state;
    private float timeBuild = 3;

    public override void OnEnter()
    {
        state = StateMove.MoveIn;
        _controller = (Miniboss1Zone9Controller) enemyController;
        base.OnEnter();
        // Body drift stays off while the guns move in and is turned back on only once both guns
        // are in place.
        _controller.isMoveRandom = false;
       _controller.moveLineGunSmallLeft.SetupBeforMove();
       _controller.moveLineGunSmallRight.SetupBeforMove();
       isLeftMoveCompleted = false;
       isRightMoveCompleted = false;
        isBuild = true;
        StartCoroutine(ChangeMove());
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        switch (state)
        {
            case StateMove.MoveIn:
                _controller.moveLineGunSmallLeft.MoveToTargetWithTime(_controller.listGunSmalll[1].transform
                    , _controller.listTranGunSmallBuild[1].position,1f,OnMoveCompletedGunLeft);
                _controller.moveLineGunSmallRight.MoveToTargetWithTime(_controller.listGunSmalll[0].transform
                    , _controller.listTranGunSmallBuild[0].position,1f,OnMoveCompletedGunRight);
                // This block runs once: each mover stops calling back after it arrives, and
                // clearing the left flag stops the test passing again on later frames.
                if (isLeftMoveCompleted && isRightMoveCompleted)
                {
                    isLeftMoveCompleted = false;
                    for (int i = 0; i < _controller.listTranGunSmallBuild.Count; i++)
                    {
                     // Parenting to the body makes the guns ride along with its drift from here
                     // on; ChangeMove detaches them again.
                     _controller.listGunSmalll[i].transform.parent = _controller.gameObject.transform;
                    }

                    _controller.isMoveRandom = true;
                    StartCoroutine(Shoot());
            
                }
                break;
            case StateMove.MoveOut:
                _controller.moveLineGunSmallLeft.MoveToTargetWithTime(_controller.listGunSmalll[1].transform
                    ,targetLeft,1f,OnMoveCompletedGunLeft);
                _controller.moveLineGunSmallRight.MoveToTargetWithTime(_controller.listGunSmalll[0].transform
                    , targetRight,1f,OnMoveCompletedGunRight);
                break;
        }

    }

    IEnumerator ChangeMove()
    {
        yield return new WaitForSeconds(8);
        // Rearming both movers and clearing the parents lets the MoveOut branch fly the guns to
        // (-3, 1) and (3, 1) in world space.
        state = StateMove.MoveOut;
        targetLeft =new Vector3(-3, 1, 0);
        targetRight = new Vector3(3, 1 ,0);
        _controller.moveLineGunSmallLeft.SetupBeforMove();
       _controller.moveLineGunSmallRight.SetupBeforMove();
        for (int i = 0; i < _controller.listTranGunSmallBuild.Count; i++)
        {
            _controller.listGunSmalll[i].transform.parent = null;
        }
    }
    void OnMoveCompletedGunLeft()
    {
        switch (state)
        {
            case StateMove.MoveIn:
                // A move counts as arrived within a squared distance of 0.15, so the gun is
                // snapped exactly onto its build point before it is parented.
                _controller.listGunSmalll[1].transform.position = _controller.listTranGunSmallBuild[1].position;
                isLeftMoveCompleted = true;
                break;
            case StateMove.MoveOut:
                // Only the left gun's arrival moves the gun state machine on; the right callback
                // does nothing in MoveOut.
                _controller.fsmGunSmallBoss.ChangeToStateId(1);
                break;
        }
    }

    void OnMoveCompletedGunRight()
    {
        switch (state)
        {
            case StateMove.MoveIn:
                _controller.listGunSmalll[0].transform.position = _controller.listTranGunSmallBuild[0].position;
                isRightMoveCompleted = true;
                break;
            case StateMove.MoveOut:
                break;
        }
    }

    IEnumerator  Shoot()
    {
        // Six shots 0.7 s apart, at 0, 0.7, 1.4, 2.1, 2.8 and 3.5 s, each using wave 2 of guns 6
        // and 7.
        for (int i = 0; i < 6; i++)
        {
            var bulletGun1 = (MultiBulletController) _controller.listGuns[6].bulletController;
            bulletGun1.listWave[2].Shot();
            
            var bulletGun2 = (MultiBulletController) _controller.listGuns[7].bulletController;
            bulletGun2.listWave[2].Shot();
            
            yield return new WaitForSeconds(0.7f);
        }
    }
}
