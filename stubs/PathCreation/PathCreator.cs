// Stand-in for the PathCreation package (Bézier Path Creator): a path of straight segments through world-space points.
using System;
using UnityEngine;

namespace PathCreation
{
    /// <summary>
    /// Only Loop and Stop here; the package's enum also has Reverse.
    /// </summary>
    public enum EndOfPathInstruction { Loop, Stop }

    public class PathCreator : MonoBehaviour
    {
        // The scene (or a test) sets the points; the path is rebuilt when the array is replaced.
        public Vector3[] points = new Vector3[0];
        VertexPath built;
        Vector3[] builtFrom;

        public VertexPath path
        {
            get
            {
                if (built == null || builtFrom != points) built = new VertexPath(builtFrom = points);
                return built;
            }
        }
    }

    public class VertexPath
    {
        readonly Vector3[] points;
        readonly float[] cumulative;

        public VertexPath(Vector3[] points)
        {
            this.points = (Vector3[])points.Clone();
            cumulative = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
                cumulative[i] = cumulative[i - 1] + Vector3.Distance(points[i - 1], points[i]);
        }

        public float length => points.Length == 0 ? 0 : cumulative[points.Length - 1];
        public Vector3 GetPoint(int index) => points[index];

        public Vector3 GetPointAtDistance(float dst, EndOfPathInstruction end = EndOfPathInstruction.Loop)
        {
            if (points.Length == 1) return points[0];
            int i = Segment(dst, end, out float t);
            return Vector3.Lerp(points[i], points[i + 1], t);
        }

        // Looks along the segment the distance falls on (its forward direction).
        public Quaternion GetRotationAtDistance(float dst, EndOfPathInstruction end = EndOfPathInstruction.Loop)
        {
            if (points.Length == 1) return Quaternion.identity;
            int i = Segment(dst, end, out _);
            return Quaternion.LookRotation(points[i + 1] - points[i], Vector3.up);
        }

        int Segment(float dst, EndOfPathInstruction end, out float t)
        {
            float len = length;
            if (end == EndOfPathInstruction.Stop) dst = Math.Clamp(dst, 0, len);
            else if (len > 0 && end == EndOfPathInstruction.Loop) { dst %= len; if (dst < 0) dst += len; }
            int i = 0;
            while (i < points.Length - 2 && cumulative[i + 1] <= dst) i++;
            float seg = cumulative[i + 1] - cumulative[i];
            t = seg > 0 ? (dst - cumulative[i]) / seg : 0;
            return i;
        }
    }
}
