// Stand-in for the spline asset (SuperSplines-style): a cubic Hermite curve through the node
// transforms, with Catmull-Rom tangents, read by a normalized parameter measured along arc length.
using System.Collections.Generic;
using UnityEngine;

public class Spline : MonoBehaviour
{
    public enum ControlNodeMode
    {
        UseArray,
        UseChildren
    }

    /// <summary>
    /// UseTangents: node tangent = (next - previous) / 2 (one-sided at the ends).
    /// UseNormalizedTangents: the same tangent scaled to length 1.
    /// </summary>
    public enum TangentMode
    {
        UseNormalizedTangents,
        UseTangents
    }

    private const int SamplesPerSegment = 16;

    public ControlNodeMode nodeMode = ControlNodeMode.UseChildren;
    public TangentMode tangentMode = TangentMode.UseTangents;
    public Transform[] splineNodesTransform;

    private SplineNode[] nodes = new SplineNode[0];
    private readonly List<Vector3> points = new List<Vector3>();
    private readonly List<Vector3> tangents = new List<Vector3>();
    private float[] arcLengths = new float[1];
    private TangentMode builtTangentMode;

    public SplineNode[] splineNodes
    {
        get
        {
            Refresh();
            return nodes;
        }
    }

    public float Length
    {
        get
        {
            Refresh();
            return arcLengths[arcLengths.Length - 1];
        }
    }

    /// <summary>
    /// param 0..1 (clamped) is the fraction of the spline's length travelled from the first node.
    /// </summary>
    public Vector3 GetPositionOnSpline(float param)
    {
        Refresh();
        if (points.Count == 0)
        {
            return transform.position;
        }
        if (points.Count == 1)
        {
            return points[0];
        }

        int segment;
        float u;
        Locate(param, out segment, out u);
        return Evaluate(segment, u);
    }

    /// <summary>
    /// Unit direction of travel at param (0..1 along arc length); zero if the spline has no extent.
    /// </summary>
    public Vector3 GetTangentToSpline(float param)
    {
        Refresh();
        if (points.Count < 2)
        {
            return Vector3.zero;
        }

        int segment;
        float u;
        Locate(param, out segment, out u);
        Vector3 p0 = points[segment], p1 = points[segment + 1];
        Vector3 m0 = tangents[segment], m1 = tangents[segment + 1];
        float u2 = u * u;
        Vector3 derivative = (6f * u2 - 6f * u) * p0 + (3f * u2 - 4f * u + 1f) * m0
            + (-6f * u2 + 6f * u) * p1 + (3f * u2 - 2f * u) * m1;
        if (derivative.sqrMagnitude < 1e-12f)
        {
            derivative = p1 - p0;
        }
        return derivative.normalized;
    }

    private Vector3 Evaluate(int segment, float u)
    {
        float u2 = u * u;
        float u3 = u2 * u;
        return (2f * u3 - 3f * u2 + 1f) * points[segment] + (u3 - 2f * u2 + u) * tangents[segment]
            + (-2f * u3 + 3f * u2) * points[segment + 1] + (u3 - u2) * tangents[segment + 1];
    }

    /// <summary>
    /// Maps an arc-length fraction to a segment and its local Hermite parameter.
    /// </summary>
    private void Locate(float param, out int segment, out float u)
    {
        float total = arcLengths[arcLengths.Length - 1];
        float target = Mathf.Clamp01(param) * total;
        int last = arcLengths.Length - 1;
        int lo = 0, hi = last;
        while (hi - lo > 1)
        {
            int mid = (lo + hi) / 2;
            if (arcLengths[mid] <= target)
            {
                lo = mid;
            }
            else
            {
                hi = mid;
            }
        }

        float span = arcLengths[hi] - arcLengths[lo];
        float sample = lo + (span > 0f ? (target - arcLengths[lo]) / span : 0f);
        if (total <= 0f)
        {
            sample = 0f;
        }
        segment = Mathf.Min((int)(sample / SamplesPerSegment), points.Count - 2);
        u = Mathf.Clamp01(sample / SamplesPerSegment - segment);
    }

    /// <summary>
    /// Reads the node transforms and rebuilds nodes, tangents and the arc-length table when a node
    /// was added, removed or moved.
    /// </summary>
    private void Refresh()
    {
        List<Transform> current = new List<Transform>();
        if (nodeMode == ControlNodeMode.UseArray)
        {
            if (splineNodesTransform != null)
            {
                foreach (Transform t in splineNodesTransform)
                {
                    if (t != null)
                    {
                        current.Add(t);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                current.Add(transform.GetChild(i));
            }
        }

        bool changed = current.Count != nodes.Length || builtTangentMode != tangentMode;
        for (int i = 0; !changed && i < current.Count; i++)
        {
            changed = nodes[i].transform != current[i] || points[i] != current[i].position;
        }
        if (!changed)
        {
            return;
        }

        nodes = new SplineNode[current.Count];
        points.Clear();
        for (int i = 0; i < current.Count; i++)
        {
            nodes[i] = new SplineNode(current[i]);
            points.Add(current[i].position);
        }
        builtTangentMode = tangentMode;
        BuildTangents();
        BuildArcLengths();
    }

    private void BuildTangents()
    {
        tangents.Clear();
        int n = points.Count;
        for (int i = 0; i < n; i++)
        {
            Vector3 tangent = n < 2 ? Vector3.zero
                : i == 0 ? points[1] - points[0]
                : i == n - 1 ? points[n - 1] - points[n - 2]
                : (points[i + 1] - points[i - 1]) * 0.5f;
            tangents.Add(tangentMode == TangentMode.UseNormalizedTangents ? tangent.normalized : tangent);
        }
    }

    private void BuildArcLengths()
    {
        int segments = Mathf.Max(points.Count - 1, 0);
        arcLengths = new float[segments * SamplesPerSegment + 1];
        if (segments == 0)
        {
            return;
        }

        Vector3 previous = points[0];
        for (int s = 1; s < arcLengths.Length; s++)
        {
            int segment = Mathf.Min((s - 1) / SamplesPerSegment, segments - 1);
            float u = (float)s / SamplesPerSegment - segment;
            Vector3 p = Evaluate(segment, u);
            arcLengths[s] = arcLengths[s - 1] + Vector3.Distance(previous, p);
            previous = p;
        }
    }
}
