// Stand-in for the Unity engine's physics (not the engine itself): box and sphere colliders taken as
// axis-aligned boxes, trigger and collision messages, raycasts and a plain rigidbody.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 half => Vector3.zero;

        internal bool Holds(Vector3 p, Vector3 c) =>
            Math.Abs(p.x - c.x) <= half.x && Math.Abs(p.y - c.y) <= half.y && Math.Abs(p.z - c.z) <= half.z;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 half => size * 0.5f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 half => new Vector3(radius, radius, radius);
    }

    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationY = 32, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The constraints are stored but not applied, since this stub never rotates a body.
        /// </summary>
        public RigidbodyConstraints constraints;
        public bool isKinematic;
        internal Vector3 velocity;

        // The force acts for this frame on a unit mass.
        public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * Time.deltaTime; }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.Active<Collider>().Where(c => c.enabled).ToList();

        internal static void Step()
        {
            // Bodies move only by their velocity, with no gravity or drag, unlike Unity, where a
            // rigidbody falls under gravity by default.
            foreach (var body in Engine.Active<Rigidbody>().Where(b => !b.isKinematic))
                body.transform.position += body.velocity * Time.deltaTime;

            var cols = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Vector3 d = a.transform.position - b.transform.position, h = a.half + b.half;
                    if (Math.Abs(d.x) > h.x || Math.Abs(d.y) > h.y || Math.Abs(d.z) > h.z) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Any overlapping pair gets messages in this stub, while Unity sends them only
                    // when at least one of the two has a rigidbody.
                    if (a.isTrigger || b.isTrigger) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
                    else { Tell(a, "OnCollisionEnter", new Collision(b)); Tell(b, "OnCollisionEnter", new Collision(a)); }
                }
            // Pairs that stop touching get no OnTriggerExit or OnCollisionExit message in this
            // stub, unlike Unity.
            touching = now;
        }

        static void Tell(Collider to, string message, object other)
        {
            foreach (var mb in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(mb, message, other);
        }

        // The nearest collider along the ray, leaving out those that hold its start.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (var col in Colliders())
            {
                Vector3 c = col.transform.position, h = col.half;
                if (col.Holds(origin, c)) continue;
                float near = 0, far = float.PositiveInfinity;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float o = origin[axis], v = dir[axis], lo = c[axis] - h[axis], hi = c[axis] + h[axis];
                    if (Math.Abs(v) < 1e-6f) { if (o < lo || o > hi) near = far + 1; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near <= best) { best = near; hitInfo = new RaycastHit { collider = col, distance = near }; }
            }
            return hitInfo.collider != null;
        }
    }
}
