using UnityEngine;

/// <summary>
/// Always goes back and forth along its spline, whatever the wrap mode, and turns around to face
/// the way it is going.
/// </summary>
public class SplineAnimatorPingpong : SplineAnimator
{
    protected override float GetParam(float progress, out bool isForward)
    {
        isForward = Mathf.Repeat(progress, 2f) < 1f;
        return Mathf.PingPong(progress, 1f);
    }
}
