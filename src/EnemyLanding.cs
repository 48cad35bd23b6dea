/*
 * Moves an object along its spline component each frame and keeps its shadow rotated the same way
 * as the rotation transform.
 */
using SkyForce;
using UnityEngine;
using UnityEngine.Events;

public class EnemyLanding : MonoBehaviour 
{
    public SplineAnimator splineAnimator { get; set; }

    [SerializeField]
    private Transform tranRotation;

    [SerializeField]
    private Transform tranShadow;

    void Start ()
    {
        InitPath();
    }

    private void Update()
    {
        splineAnimator.UpdateSpline();
        tranShadow.eulerAngles = tranRotation.eulerAngles;
    }

    public void InitPath()
    {
        // Fetches the SplineAnimator only when none is assigned, so an animator already set is
        // kept.
        if(splineAnimator == null)
        {
            splineAnimator = gameObject.GetComponent<SplineAnimator>();
        }
        splineAnimator.Init(WrapMode.Once, tranRotation, false, TypeBattleBreak.None);
    }
}
