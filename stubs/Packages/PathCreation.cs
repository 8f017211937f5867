// Replacement for the Path Creator package: a path over a polyline of world points, with distance, point, rotation and closest-point lookups.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathCreation
{
    public enum EndOfPathInstruction { Loop, Reverse, Stop }

    public class PathCreator : MonoBehaviour
    {
        /// <summary>
        /// The path's points, in this object's space.
        /// </summary>
        public Vector3[] points = new Vector3[0];
        [NonSerialized] VertexPath built;

        public event Action pathUpdated;

        public VertexPath path
        {
            get
            {
                if (built == null) built = new VertexPath(Array.ConvertAll(points, p => transform.TransformPoint(p)));
                return built;
            }
        }

        /// <summary>
        /// Rebuilds the path after its points changed, as the editor does.
        /// </summary>
        public void TriggerPathUpdate()
        {
            built = null;
            pathUpdated?.Invoke();
        }
    }

    public class VertexPath
    {
        readonly Vector3[] points;
        readonly float[] distances;

        public VertexPath(Vector3[] worldPoints)
        {
            points = worldPoints;
            distances = new float[points.Length];
            for (int i = 1; i < points.Length; i++) distances[i] = distances[i - 1] + Vector3.Distance(points[i - 1], points[i]);
        }

        public float length { get { return distances.Length == 0 ? 0 : distances[distances.Length - 1]; } }

        float Clamp(float d, EndOfPathInstruction end)
        {
            if (length <= 0) return 0;
            switch (end)
            {
                case EndOfPathInstruction.Loop:
                    d %= length;
                    return d < 0 ? d + length : d;
                case EndOfPathInstruction.Reverse:
                    float t = Math.Abs(d) % (2 * length);
                    return t > length ? 2 * length - t : t;
                default:
                    return Mathf.Clamp(d, 0, length);
            }
        }

        int Segment(float d)
        {
            int i = 0;
            while (i < points.Length - 2 && distances[i + 1] < d) i++;
            return i;
        }

        public Vector3 GetPointAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            if (points.Length < 2) return points.Length == 1 ? points[0] : Vector3.zero;
            float d = Clamp(dst, endOfPathInstruction);
            int i = Segment(d);
            float span = distances[i + 1] - distances[i];
            return Vector3.LerpUnclamped(points[i], points[i + 1], span <= 0 ? 0 : (d - distances[i]) / span);
        }

        public Quaternion GetRotationAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            if (points.Length < 2) return Quaternion.identity;
            int i = Segment(Clamp(dst, endOfPathInstruction));
            // Each segment gives one fixed rotation from its direction and world up, so the
            // rotation jumps at every point. Path Creator blends the tangents and normals between
            // vertices instead.
            return Quaternion.LookRotation(points[i + 1] - points[i], Vector3.up);
        }

        public float GetClosestDistanceAlongPath(Vector3 worldPoint)
        {
            float best = float.MaxValue, result = 0;
            for (int i = 0; i < points.Length - 1; i++)
            {
                Vector3 seg = points[i + 1] - points[i];
                float span = seg.magnitude;
                float t = span <= 0 ? 0 : Mathf.Clamp01(Vector3.Dot(worldPoint - points[i], seg) / (span * span));
                float gap = Vector3.Distance(worldPoint, points[i] + seg * t);
                if (gap < best)
                {
                    best = gap;
                    result = distances[i] + span * t;
                }
            }
            return result;
        }
    }
}
