// Stand-in for UnityEngine's physics: colliders are axis-aligned boxes; raycasts, trigger and collision messages, plain rigidbodies.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public Rigidbody attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb) return rb; } return null; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds
        {
            get { var s = Vector3.Scale(size, transform.lossyScale); return new Bounds(transform.TransformPoint(center), new Vector3(System.MathF.Abs(s.x), System.MathF.Abs(s.y), System.MathF.Abs(s.z))); }
        }
    }

    public enum ForceMode { Force }
    public enum CollisionDetectionMode { ContinuousDynamic }

    // A body that moves by its velocity each fixed step unless kinematic (no gravity, no collision response).
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float dt = Time.fixedDeltaTime;
            velocity += force * dt / mass;
        }
    }

    public class Collision
    {
        internal Collision(Collider other) => collider = other;
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Live() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        // The nearest enabled collider of an active object in front of the ray (a box containing the origin is not hit).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            // layerMask is ignored here, so any enabled collider can be hit; Unity skips colliders
            // whose layer is not in the mask.
            hitInfo = default;
            bool found = false;
            foreach (var c in Live())
            {
                var b = c.bounds;
                if (b.Contains(ray.origin) || !b.IntersectRay(ray, out float d) || d > maxDistance) continue;
                maxDistance = d;
                hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d) };
                found = true;
            }
            return found;
        }

        // One fixed step: bodies move, then overlapping pairs get OnTriggerEnter/Stay/Exit or OnCollisionEnter.
        internal static void Step()
        {
            foreach (var rb in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                if (!rb.isKinematic) rb.transform.position += rb.velocity * Time.fixedDeltaTime;
            var cols = Live();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Triggers fire here even when neither collider has a rigidbody, while Unity
                    // needs a rigidbody on at least one of the pair.
                    if (a.gameObject == b.gameObject || !trigger && !a.attachedRigidbody && !b.attachedRigidbody) continue;
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    // Solid contacts only ever get OnCollisionEnter here; Unity also sends
                    // OnCollisionStay while they touch and OnCollisionExit when they part.
                    bool had = touching.Remove((a, b));
                    if (trigger) { Tell(a, had ? "OnTriggerStay" : "OnTriggerEnter", b); Tell(b, had ? "OnTriggerStay" : "OnTriggerEnter", a); }
                    else if (!had) { Tell(a, "OnCollisionEnter", new Collision(b)); Tell(b, "OnCollisionEnter", new Collision(a)); }
                }
            var live = new HashSet<Collider>(cols);
            foreach (var (a, b) in touching)
                if ((a.isTrigger || b.isTrigger) && live.Contains(a) && live.Contains(b) && a && b)
                { Tell(a, "OnTriggerExit", b); Tell(b, "OnTriggerExit", a); }
            touching = now;
        }

        // Messages go to every behaviour on the collider's object (and its rigidbody's), enabled or not, as in Unity.
        static void Tell(Collider c, string message, object arg)
        {
            var rb = c.attachedRigidbody;
            var targets = rb && rb.gameObject != c.gameObject ? c.gameObject.components.Concat(rb.gameObject.components) : c.gameObject.components;
            foreach (var b in targets.OfType<Behaviour>().ToArray())
                if (b.gameObject.activeInHierarchy && b.awoken) Messages.Send(b, message, arg);
        }
    }
}
