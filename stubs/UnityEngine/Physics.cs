// Stand-in for the Unity engine's physics: box and sphere colliders as axis-aligned boxes, trigger entry on each fixed step, raycasts, and a Rigidbody that keeps its flags.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Vector3 center;

        internal virtual Vector3 HalfSize { get { return Vector3.zero; } }

        /// <summary>
        /// Ignores rotation and tests a sphere as a cube of side twice its radius, unlike Unity,
        /// where colliders turn with the transform and spheres are round.
        /// </summary>
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            Vector3 h = Vector3.Scale(HalfSize, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            min = c - h;
            max = c + h;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize { get { return size * 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 HalfSize { get { return Vector3.one * radius; } }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        static List<Collider> Live()
        {
            return EngineLoop.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// Sends OnTriggerEnter to both objects' scripts for each pair, one of them a trigger, that
        /// started to overlap since the last step.
        /// </summary>
        internal static void Step()
        {
            // Unlike Unity, neither object needs a Rigidbody for a trigger to fire, and
            // OnTriggerStay and OnTriggerExit are never sent.
            List<Collider> all = Live();
            var boxes = all.Select(c => { c.Bounds(out Vector3 min, out Vector3 max); return (c, min, max); }).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    if (!a.c.isTrigger && !b.c.isTrigger) continue;
                    if (a.c.gameObject == b.c.gameObject) continue;
                    if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y || a.max.z < b.min.z || b.max.z < a.min.z) continue;
                    now.Add((a.c, b.c));
                    if (touching.Contains((a.c, b.c))) continue;
                    Send(a.c, b.c);
                    Send(b.c, a.c);
                }
            }
            touching = now;
        }

        static void Send(Collider to, Collider other)
        {
            if (to == null || !to.gameObject.activeInHierarchy) return;
            to.SendMessage("OnTriggerEnter", other);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.Bounds(out Vector3 min, out Vector3 max);
                if (Slab(ray, min, max, out float d) && d <= maxDistance && d < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(Ray ray, Vector3 min, Vector3 max, out float distance)
        {
            // A ray that starts inside a box hits it at distance 0 here, while Unity's Raycast
            // misses a collider holding the ray's origin.
            float near = 0, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return true;
        }
    }
}
