// Stand-in for the spline asset (SuperSplines-style): one control node of a Spline.
using UnityEngine;

public class SplineNode
{
    public readonly Transform transform;

    public SplineNode(Transform transform)
    {
        this.transform = transform;
    }

    /// <summary>
    /// The node's current world position.
    /// </summary>
    public Vector3 Position
    {
        get { return transform.position; }
    }
}
