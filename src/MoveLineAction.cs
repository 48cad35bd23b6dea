/*
 * Asset that holds the state of one move toward a target. Call SetupBeforMove, then call a move
 * method each frame until it reports arrival once through the callback. After that every call
 * returns at once until the next SetupBeforMove, so each moving object needs its own instance.
 */
using System;
using UnityEngine;
[CreateAssetMenu(fileName = "MoveLineAction", menuName = "SkyForce/Move Line Action")]
public class MoveLineAction  : ScriptableObject
{
    private bool isMoveFinished;
    private float distance;
    private Vector3 velocity;
    private Vector3 v3Distance;
    
    public void SetupBeforMove()
    {
        distance = 10;
        isMoveFinished = false;
    }
    
    public void MoveToTargetWithTime(Transform transObjMove,Vector3 target, float smoothTime, Action OnMoveCompleted = null)
    {
        if (this.isMoveFinished)
        {
            return;
        }
        transObjMove.position = Vector3.SmoothDamp(transObjMove.position, target, ref velocity, smoothTime);
        v3Distance = target - transObjMove.position;
        v3Distance.z = 0;
        // Distance is squared and ignores z, so below 0.15 means within about 0.39 units.
        distance = v3Distance.sqrMagnitude;
        if (distance < 0.15f)
        {
            isMoveFinished = true;
            if (OnMoveCompleted != null)
            {
                OnMoveCompleted.Invoke();
            }
        }
    }

    public void MoveToTargetWithSpeed(Transform transObjMove, Vector3 target, float speed, Action OnMoveCompleted = null)
    {
        if (isMoveFinished)
        {
            return;
        }
        transObjMove.position = Vector3.MoveTowards(transObjMove.position, target, speed * Time.deltaTime);
        v3Distance = target - transObjMove.position;
        v3Distance.z = 0;
        distance = v3Distance.sqrMagnitude;
        // This is tighter than the timed move: a squared 0.05 is about 0.22 units.
        if (distance < 0.05f)
        {
            isMoveFinished = true;
            if (OnMoveCompleted != null)
            {
                OnMoveCompleted.Invoke();
            }
        }
        
    }
}
