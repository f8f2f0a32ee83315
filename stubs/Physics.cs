// Stand-in for the Unity engine's physics: rigidbodies that move by their velocity and fall to the
// ground at y = 0, colliders as world boxes, and the trigger and collision messages of their contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        internal Vector3 force;
        internal Vector3? target;

        public void MovePosition(Vector3 position) { target = position; }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) velocity += f / mass;
            else force += f;
        }

        internal void Step(float dt)
        {
            if (target.HasValue) transform.position = target.Value;
            target = null;
            if (isKinematic) return;
            velocity += force / mass * dt + (useGravity ? new Vector3(0, -9.81f * dt, 0) : Vector3.zero);
            force = Vector3.zero;
            Vector3 p = transform.position + velocity * dt;
            if (useGravity && p.y < 0f)
            {
                p.y = 0f;
                if (velocity.y < 0f) velocity.y = 0f;
            }
            transform.position = p;
        }
    }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal abstract Vector3 HalfSize(Vector3 scale);
        internal Vector3 Middle { get { return transform.TransformPoint(center); } }
        internal Vector3 Half { get { return Abs(HalfSize(transform.lossyScale)); } }

        static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize(Vector3 s) { return Vector3.Scale(size, s) / 2f; }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 HalfSize(Vector3 s)
        {
            return new Vector3(radius * s.x, System.Math.Max(height / 2f, radius) * s.y, radius * s.z);
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders()
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled);
        }

        // Whether any collider on the mask's layers overlaps the sphere.
        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders().Any(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Distance(c, position) <= radius);
        }

        static float Distance(Collider c, Vector3 p)
        {
            Vector3 m = c.Middle, h = c.Half;
            Vector3 d = new Vector3(Outside(p.x - m.x, h.x), Outside(p.y - m.y, h.y), Outside(p.z - m.z, h.z));
            return d.magnitude;
        }

        static float Outside(float d, float half) { return System.Math.Max(Mathf.Abs(d) - half, 0f); }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.Middle - b.Middle, h = a.Half + b.Half;
            return Mathf.Abs(d.x) < h.x && Mathf.Abs(d.y) < h.y && Mathf.Abs(d.z) < h.z;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Step(dt);
            Collider[] all = Colliders().ToArray();
            List<(Collider, Collider)> now = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Rigidbody ra = all[i].attachedRigidbody, rb = all[j].attachedRigidbody;
                    if ((ra != null || rb != null) && ra != rb && Overlap(all[i], all[j])) now.Add((all[i], all[j]));
                }
            foreach ((Collider a, Collider b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                bool began = !contacts.Contains((a, b));
                if (!began && !trigger) continue;
                string message = trigger ? (began ? "OnTriggerEnter" : "OnTriggerStay") : "OnCollisionEnter";
                Tell(a, b, message, trigger);
                Tell(b, a, message, trigger);
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        // The message goes to the collider's object and to its rigidbody's object.
        static void Tell(Collider to, Collider other, string message, bool trigger)
        {
            Rigidbody body = to.attachedRigidbody, otherBody = other.attachedRigidbody;
            object argument = trigger ? other
                : new Collision { gameObject = otherBody != null ? otherBody.gameObject : other.gameObject };
            List<GameObject> targets = new List<GameObject> { to.gameObject };
            if (body != null && body.gameObject != to.gameObject) targets.Add(body.gameObject);
            foreach (MonoBehaviour b in targets.SelectMany(g => g.GetComponents<MonoBehaviour>()))
                Engine.Message(b, message, argument);
        }
    }
}
