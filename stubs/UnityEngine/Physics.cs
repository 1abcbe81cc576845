// Stand-in for the Unity engine (3.x API): plain physics and cameras. Bodies fall under gravity and move
// by their velocity; colliders are axis-aligned boxes that report the start of an overlap. No bounce,
// no friction.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse, VelocityChange }
    public enum RigidbodyConstraints { None, FreezePosition }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        /// <summary>
        /// angularDrag defaults to 0 and Step never applies it, so spin never slows here. Unity's
        /// default is 0.05, and Unity damps angularVelocity by it on each physics step.
        /// </summary>
        public float angularDrag, mass = 1;

        public void AddForce(Vector3 force, ForceMode mode) { velocity += mode == ForceMode.Impulse ? force / mass : force; }
        /// <summary>
        /// An impulse torque is divided by the mass here, while Unity divides it by the body's
        /// inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity += mode == ForceMode.Impulse ? torque / mass : torque; }
    }

    public class Collider : Behaviour
    {
        public Vector3 center, size = Vector3.one;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.rigidbody) return t.rigidbody;
                return null;
            }
        }

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale, c = transform.position + Vector3.Scale(scale, center), s = Vector3.Scale(scale, size);
            Vector3 half = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) / 2;
            min = c - half;
            max = c + half;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 impactForceSum;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        static IEnumerable<Collider> Colliders() { return Engine.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled); }

        internal static void Step(float dt)
        {
            if (dt <= 0) return;
            foreach (GameObject g in Engine.Live())
            {
                Rigidbody body = g.rigidbody;
                if (!body || body.isKinematic) continue;
                if (body.useGravity) body.velocity += gravity * dt;
                if (body.constraints != RigidbodyConstraints.FreezePosition) g.transform.position += body.velocity * dt;
                float spin = body.angularVelocity.magnitude;
                if (spin > 0) g.transform.rotation = Quaternion.AngleAxis(spin * dt * Mathf.Rad2Deg, body.angularVelocity) * g.transform.rotation;
            }

            List<Collider> all = Colliders().ToList();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == rb || !Overlap(a, b)) continue;
                    KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
                    now.Add(pair);
                    if (!touching.Contains(pair)) Enter(a, b, ra, rb);
                }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin, amax, bmin, bmax;
            a.Bounds(out amin, out amax);
            b.Bounds(out bmin, out bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        static void Enter(Collider a, Collider b, Rigidbody ra, Rigidbody rb)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                b.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                return;
            }
            Vector3 relative = (ra ? ra.velocity : Vector3.zero) - (rb ? rb.velocity : Vector3.zero);
            // impactForceSum here is the relative velocity times one body's mass (a's, else b's),
            // and b gets it negated. Unity reports the summed impact forces of the contacts
            // instead.
            float mass = ra ? ra.mass : rb.mass;
            a.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject, impactForceSum = relative * mass }, SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject, impactForceSum = -relative * mass }, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>The nearest enabled collider on an active object, triggers included.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                Vector3 min, max;
                c.Bounds(out min, out max);
                float enter = float.MinValue, exit = best;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i];
                    if (Mathf.Abs(d) < 1e-8f)
                    {
                        if (o < min[i] || o > max[i]) enter = float.MaxValue;
                        continue;
                    }
                    float t0 = (min[i] - o) / d, t1 = (max[i] - o) / d;
                    enter = System.Math.Max(enter, System.Math.Min(t0, t1));
                    exit = System.Math.Min(exit, System.Math.Max(t0, t1));
                }
                if (enter > exit || enter < 0) continue;
                best = enter;
                hit = new RaycastHit { point = ray.origin + ray.direction * enter, collider = c };
            }
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, orthographicSize = 5;
        public bool orthographic;

        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Engine.Live().Where(g => g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
        }
        public static Camera mainCamera { get { return main; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            float x = 2 * position.x / Screen.width - 1, y = 2 * position.y / Screen.height - 1;
            Quaternion r = transform.rotation;
            if (orthographic)
                return new Ray(transform.position + r * new Vector3(x * orthographicSize * aspect, y * orthographicSize), r * Vector3.forward);
            float tan = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Ray(transform.position, r * new Vector3(x * tan * aspect, y * tan, 1));
        }
    }
}
