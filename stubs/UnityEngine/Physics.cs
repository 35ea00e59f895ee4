// Plain stand-in for the Unity engine: axis-aligned box colliders, a character controller, rigidbodies,
// sphere queries and trigger / collision messages. No physics engine is rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Colliders are axis-aligned boxes. Once per frame, rigidbodies are moved by gravity and
    /// velocity, then this frame's overlapping pairs are compared with the last frame's to send
    /// enter and exit messages.
    /// </summary>
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Intersects(Bounds b) =>
            Math.Abs(center.x - b.center.x) <= extents.x + b.extents.x &&
            Math.Abs(center.y - b.center.y) <= extents.y + b.extents.y &&
            Math.Abs(center.z - b.center.z) <= extents.z + b.extents.z;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 boxCenter => Vector3.zero;
        internal virtual Vector3 boxSize => Vector3.one;
        /// <summary>An axis-aligned box; the object's rotation moves its centre but does not turn it.</summary>
        public Bounds bounds => new Bounds(transform.position + transform.rotation * boxCenter, boxSize);
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 boxCenter => center;
        internal override Vector3 boxSize => size;
    }

    /// <summary>There are no meshes here: a unit box.</summary>
    public class MeshCollider : Collider { }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        public Vector3 center;
        internal override Vector3 boxCenter => center;
        internal override Vector3 boxSize => new Vector3(radius * 2, height, radius * 2);

        /// <summary>Moves the transform; it doesn't sink below the top of a solid box under it.</summary>
        public void Move(Vector3 motion)
        {
            // Only boxes underneath are handled: walls and other shapes are passed through, with
            // no sliding, no CollisionFlags result and no OnControllerColliderHit, unlike Unity.
            Bounds from = bounds;
            Vector3 to = from.center + motion;
            foreach (Collider c in Physics.Active())
            {
                if (!(c is BoxCollider) || c.isTrigger || ReferenceEquals(c.transform.root, transform.root)) continue;
                Bounds b = c.bounds;
                float bottom = to.y - from.extents.y;
                if (b.max.y <= from.min.y + 0.01f && bottom < b.max.y
                    && Math.Abs(to.x - b.center.x) < from.extents.x + b.extents.x
                    && Math.Abs(to.z - b.center.z) < from.extents.z + b.extents.z)
                    to.y += b.max.y - bottom;
            }
            transform.position += to - from.center;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        bool kinematic;
        /// <summary>A kinematic body is moved by hand, not by physics, and reads no velocity.</summary>
        public bool isKinematic { get => kinematic; set { kinematic = value; if (value) velocity = Vector3.zero; } }
        public bool freezeRotation;
        public float mass = 1;

        /// <summary>ForceMode.Force over one fixed step of 0.02 s.</summary>
        public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// This is a fixed float on the y axis, where Unity's Physics.gravity is a settable
        /// Vector3.
        /// </summary>
        public const float gravity = -9.81f;
        internal static HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();

        internal static List<Collider> Active() =>
            Engine.components.OfType<Collider>().Where(c => c.enabled && Engine.Live(c.gameObject) && c.gameObject.activeInHierarchy).ToList();

        static float Distance(Vector3 p, Bounds b)
        {
            Vector3 min = b.min, max = b.max;
            Vector3 q = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
            return (p - q).magnitude;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Active().Any(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Distance(position, c.bounds) <= radius);

        /// <summary>Every collider on the mask that the swept sphere touches, in no set order (scene order here).</summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            Vector3 d = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Active())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore)) continue;
                Bounds b = c.bounds;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
                // The box grown by the radius on each axis stands in for the exact swept sphere,
                // so near box corners it reports hits that Unity would not.
                float[] lo = { b.min.x - radius, b.min.y - radius, b.min.z - radius }, hi = { b.max.x + radius, b.max.y + radius, b.max.z + radius };
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-6f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) far = -1;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far) hits.Add(new RaycastHit { transform = c.transform, collider = c, distance = near });
            }
            return hits.ToArray();
        }

        /// <summary>Moves rigidbodies, then sends OnTriggerEnter / OnTriggerExit, or OnCollisionEnter, for
        /// pairs that begin or stop overlapping where a character controller or a rigidbody takes part.</summary>
        internal static void Step()
        {
            foreach (Rigidbody rb in Engine.components.OfType<Rigidbody>().ToList())
                if (!rb.isKinematic && Engine.Live(rb.gameObject) && rb.gameObject.activeInHierarchy)
                {
                    if (rb.useGravity) rb.velocity.y += gravity * Time.deltaTime;
                    // Bodies move through colliders: contacts are reported but never resolved.
                    rb.transform.position += rb.velocity * Time.deltaTime;
                }

            List<Collider> live = Active();
            HashSet<(Collider, Collider)> current = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (ReferenceEquals(a.transform.root, b.transform.root)) continue;
                    // A kinematic body counts too, so it gets OnCollisionEnter against static
                    // colliders, which Unity does not send. No Stay or collision Exit messages are
                    // sent.
                    if (!(a is CharacterController || b is CharacterController || !(a.attachedRigidbody is null) || !(b.attachedRigidbody is null))) continue;
                    if (a.bounds.Intersects(b.bounds)) current.Add((a, b));
                }
            List<(Collider, Collider)> entered = current.Where(p => !pairs.Contains(p)).ToList();
            // A collider that is disabled, hidden or destroyed while inside sends no exit, as in Unity.
            List<(Collider, Collider)> left = pairs.Where(p => !current.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)).ToList();
            pairs = current;
            foreach ((Collider a, Collider b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                    b.gameObject.SendMessage("OnTriggerEnter", a);
                }
                else if (!(a.attachedRigidbody is null) || !(b.attachedRigidbody is null))
                {
                    a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }
            foreach ((Collider a, Collider b) in left)
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerExit", b);
                    b.gameObject.SendMessage("OnTriggerExit", a);
                }
        }
    }
}
