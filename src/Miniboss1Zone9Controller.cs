/*
 * Enemy ship that updates two state machines every frame, one for body attacks and one for the two
 * small guns, and drifts between x = -3 and x = 3 at its current height whenever isMoveRandom is
 * set. The actions share its public movers, gun lists and state machines. The guns are unparented
 * at init, so they move in world space unless an action parents them to the body.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Miniboss1Zone9Controller : BattleShip
{
    public MoveLineAction moveLine;
    public MoveLineAction moveLineGunSmallLeft;
    public MoveLineAction moveLineGunSmallRight;

    public List<GameObject> listGunSmalll;

    public List<Transform> listTranGunSmallBuild;
    [SerializeField] 
    private float timeMove = 0.7f;
    [Header("Move Line")]
    private Vector3 targetMove;
    private Vector3 targetGunLeft;
    private Vector3 targetGunRight;
    
    public FSMBoss fsmBodyBoss;
    public FSMBoss fsmGunSmallBoss;
    private List<int> tmpState;
    private List<int> listStateBody;
    public bool isMoveRandom;
    private StateMoveBody stateMove;
    public MultiBulletController bulletController;
   
    private enum StateMoveBody
    {
        MoveLeft,
        MoveRight,
    }

    public Animator animatorBodyAttack;
    
    public override void InitInfor(InfoWave infoWave)
    {
        base.InitInfor(infoWave);
        // From the default MoveLeft, SetTargetMove flips to MoveRight and aims at x = 3.
        SetTargetMove();
        fsmBodyBoss.Init(this);
        fsmBodyBoss.StartState(0);
        // Body attack ids drawn by ChangeStateBodyAttack; tmpState is the bag still to be drawn
        // from.
        listStateBody = new List<int>() {1,2,3};
        tmpState = new List<int> {1,2,3};
        isMoveRandom = false;
        fsmGunSmallBoss.Init(this);
        for (int i = 0; i < listGunSmalll.Count; i++)
        {
            listGunSmalll[i].transform.parent = null;
        }

        stateMove = StateMoveBody.MoveLeft;
    }

    public override void UpdateEnemy(Vector3 dir)
    {
        base.UpdateEnemy(dir);
        MoveRandom();
        fsmBodyBoss.UpdateState();
        fsmGunSmallBoss.UpdateState();
    }

    void OnMoveFinished()
    {
        SetTargetMove();
    }

    Vector3 GetTargetMove()
    {
        Vector3 target = Vector3.zero;
        switch (stateMove)
        {
            case StateMoveBody.MoveLeft:
                target.y = transform.position.y;
                    target.x = -3f;
                break;
            case StateMoveBody.MoveRight:
                target.y = transform.position.y;
                target.x = 3f;
                break;
        }

        return target;
    }

    public void MoveRandom()
    {
        if (isMoveRandom == false)
        {
            return;
        }
        // The mover stops after arrival, and OnMoveFinished flips the side and rearms it, which
        // keeps the body moving back and forth.
        moveLine.MoveToTargetWithTime(transform,targetMove,timeMove, OnMoveFinished);
    }

    public void SetTargetMove()
    {
  
        switch (stateMove)
        {
            case StateMoveBody.MoveLeft:
                stateMove = StateMoveBody.MoveRight;
                break;
            case StateMoveBody.MoveRight:
                stateMove = StateMoveBody.MoveLeft;
                break;
        }

        targetMove = GetTargetMove();
        moveLine.SetupBeforMove();
    }

    public void ChangeStateBodyAttack()
    {
        // Shuffle bag: ids are drawn without repeats until all of them are used, then the bag
        // refills. For example, from {1, 2, 3} index 1 draws 2, leaving {1, 3}.
        if (tmpState.Count == 0)
        {
            for (int i = 0; i < listStateBody.Count; i++)
            {
                tmpState.Add(listStateBody[i]);
            }
        }
        // The int overload excludes its maximum, so every remaining entry can be picked.
        int index = UnityEngine.Random.Range(0, tmpState.Count);
        int id = tmpState[index];
        tmpState.Remove(id);
        fsmBodyBoss.ChangeToStateId(id);
    }

    public void RotationFollowTarget(float rotationZ,Transform transRotate,float speedRotate)
    {
        // The Lerp factor is speedRotate × deltaTime, so the turn eases toward the target angle
        // instead of snapping to it.
        transRotate.rotation = Quaternion.Lerp(transRotate.rotation,
            Quaternion.Euler(0, 0, rotationZ), speedRotate * Time.deltaTime);
    }
}
