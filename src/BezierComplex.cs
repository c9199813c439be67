using System;
using UnityEngine;

/// <summary>
/// A curve through every node in order: a Catmull-Rom segment between each pair of nodes, with
/// time running from 0 at the first node to 1 at the last.
/// </summary>
[Serializable]
public class BezierComplex
{
    public Vector3[] nodes = new Vector3[0];

    public Vector3 GetPointAtTime(float t)
    {
        if (nodes.Length == 0)
            return Vector3.zero;
        if (nodes.Length == 1 || t <= 0)
            return nodes[0];
        if (t >= 1)
            return nodes[nodes.Length - 1];

        float f = t * (nodes.Length - 1);
        int i = (int)f;
        float u = f - i;

        Vector3 p0 = nodes[Math.Max(i - 1, 0)];
        Vector3 p1 = nodes[i];
        Vector3 p2 = nodes[i + 1];
        Vector3 p3 = nodes[Math.Min(i + 2, nodes.Length - 1)];

        // Catmull-Rom in its Bezier form: the control points follow the neighbouring nodes.
        Vector3 c1 = p1 + (p2 - p0) / 6f;
        Vector3 c2 = p2 - (p3 - p1) / 6f;
        float v = 1 - u;
        return p1 * (v * v * v) + c1 * (3 * v * v * u) + c2 * (3 * v * u * u) + p2 * (u * u * u);
    }
}
