using SkyForce;
using UnityEngine;

/// <summary>
/// Moves its object along a spline and turns a rotation transform to the direction of travel
/// (sprites face down, hence the +90). The progress runs 0..1 per pass and is wrapped by the
/// wrap mode: Once and ClampForever stop at the end, Loop starts over, PingPong goes back and
/// forth.
/// </summary>
public class SplineAnimator : MonoBehaviour
{
    public float speed;
    public Spline spline;

    protected WrapMode wrapMode;
    protected Transform transRotation;
    /// <summary>True: speed is in world units per second; false: in whole paths per second.</summary>
    protected bool isUnitSpeed;
    protected float passed;

    public void Init(WrapMode wrapMode, Transform rotation, bool isUnitSpeed, TypeBattleBreak typeBattleBreak = TypeBattleBreak.None)
    {
        this.wrapMode = wrapMode;
        transRotation = rotation;
        this.isUnitSpeed = isUnitSpeed;
        passed = 0;
    }

    public void UpdateSpline()
    {
        if (spline == null)
        {
            return;
        }
        float step = speed * Time.deltaTime;
        if (isUnitSpeed)
        {
            step = spline.Length > 0 ? step / spline.Length : 0;
        }
        passed += step;

        bool isForward;
        float param = GetParam(passed, out isForward);
        transform.position = spline.GetPositionOnSpline(param);

        if (transRotation == null)
        {
            return;
        }
        Vector3 tangent = spline.GetTangentToSpline(param);
        if (!isForward)
        {
            tangent = -tangent;
        }
        if (tangent.sqrMagnitude > 0)
        {
            float angle = Mathf.Atan2(tangent.y, tangent.x) * Mathf.Rad2Deg + 90;
            transRotation.rotation = Quaternion.Euler(0, 0, angle);
        }
    }

    /// <summary>
    /// Spline parameter for the progress so far. The base keeps facing the path's own direction,
    /// also on the way back of a PingPong.
    /// </summary>
    protected virtual float GetParam(float progress, out bool isForward)
    {
        isForward = true;
        switch (wrapMode)
        {
            case WrapMode.Loop:
                return Mathf.Repeat(progress, 1f);
            case WrapMode.PingPong:
                return Mathf.PingPong(progress, 1f);
            default:
                return Mathf.Clamp01(progress);
        }
    }
}
