/*
 * Both guns make a two-phase move with a 1.5 s smoothing time, and only the left gun's arrivals
 * change the phase. Reaching its crossing point flips the phase to MoveBack, rearms both movers
 * and fires. Reaching its start point again switches the gun state machine to state 3. Start
 * positions are captured on entry, so the return leg goes back to wherever each gun stood then.
 */
using UnityEngine;

/// <summary>
/// Small guns cross to the opposite side, each at its own height, fire, return to their start
/// points and fire again.
/// </summary>
public class GunSnackAction : FSMActionBoss
{
    private enum StateMove
    {
        MoveTarget,
        MoveBack,
    }
    private Vector3 targetL;
    private Vector3 targetR;
    private  Vector3 posStartL;
    private Vector3 posStartR;
    private Miniboss1Zone9Controller _controller;
    private StateMove currentState;
 
    public override void OnEnter()
    {
        base.OnEnter();
        _controller = (Miniboss1Zone9Controller) enemyController;
        posStartL = _controller.listGunSmalll[1].transform.position;
        posStartR = _controller.listGunSmalll[0].transform.position;
        targetL = Vector3.zero;
        targetL.y = posStartL.y;
        // The left gun aims for x = 3 and the right gun for x = -3, so the two pass each other; z
        // is 0 for both targets.
        targetL.x = 3;
        targetR = Vector3.zero;
        // Each gun keeps its own height while crossing.
        targetR.y = posStartR.y;
        targetR.x = -3;
        _controller.moveLineGunSmallRight.SetupBeforMove();
        _controller.moveLineGunSmallLeft.SetupBeforMove();
        currentState = StateMove.MoveTarget;
        // The first volley fires as the guns set off; the second fires when the left gun reaches
        // its crossing point.
        Shoot();

    } 

    public override void OnUpdate() 
    {
        base.OnUpdate();
        if (currentState == StateMove.MoveTarget)
        {
            _controller.moveLineGunSmallRight.MoveToTargetWithTime(_controller.listGunSmalll[0].transform, targetR,1.5f,OnMoveGunRightCompleted);
            _controller.moveLineGunSmallLeft.MoveToTargetWithTime(_controller.listGunSmalll[1].transform, targetL,1.5f,OnMoveGunLeftCompleted);
        }
        else
        {
            _controller.moveLineGunSmallRight.MoveToTargetWithTime(_controller.listGunSmalll[0].transform, posStartR,1.5f,OnMoveGunRightCompleted);
            _controller.moveLineGunSmallLeft.MoveToTargetWithTime(_controller.listGunSmalll[1].transform, posStartL,1.5f,OnMoveGunLeftCompleted);
        }
    }

    void OnMoveGunLeftCompleted()
    {
        switch (this.currentState)
        {
            case StateMove.MoveBack:
                _controller.fsmGunSmallBoss.ChangeToStateId(3);
                break;
            case StateMove.MoveTarget:
                currentState = StateMove.MoveBack;
                _controller.moveLineGunSmallLeft.SetupBeforMove();
                _controller.moveLineGunSmallRight.SetupBeforMove();
                Shoot();
                break;
       }
    }
    
    
    void OnMoveGunRightCompleted()
    {
        // The right gun never changes the phase; rearming here only keeps its mover running toward
        // whichever target is current.
        _controller.moveLineGunSmallRight.SetupBeforMove();

    }

    void  Shoot()
    {
        for (int i = 5; i < 9; i++)
        {
            var bulletGun = (MultiBulletController) _controller.listGuns[i].bulletController;
            // Fires wave 0 of guns 5 to 8.
            bulletGun.listWave[0].Shot();
        }
    }
}
