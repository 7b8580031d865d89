// Stand-in for Unity's physics (not PhysX): axis-aligned boxes, trigger and collision messages when
// boxes of different objects start or stop touching, a CharacterController that stands on solid boxes
// and steps up onto them, root Rigidbodies falling under gravity, and Physics.Raycast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 HalfSize { get { return Vector3.zero; } }

        /// <summary>The world box around the collider as its object is placed and turned now.</summary>
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            Vector3 h = HalfSize;
            for (int i = 0; i < 8; i++)
            {
                var corner = Center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
                Vector3 p = transform.position + transform.rotation * corner;
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
        internal bool Solid { get { return Live && !isTrigger; } }
        internal bool HasBody { get { return GetComponent<Rigidbody>() != null; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 HalfSize { get { return size / 2; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 Center { get { return center; } }
        /// <summary>
        /// The capsule counts here as a box reaching radius sideways and at least radius up and
        /// down from its centre, unlike Unity, which collides with the rounded capsule shape.
        /// </summary>
        internal override Vector3 HalfSize { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }
    }

    public class CharacterController : CapsuleCollider
    {
        public bool isGrounded { get; private set; }
        public float stepOffset = 0.3f;

        /// <summary>Moves the object, standing it on the top of a solid box of another object below its
        /// feet or at most stepOffset above them.</summary>
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            // Sideways motion, and upward motion further down, is applied with no check for
            // anything in the way in this stub, unlike Unity's CharacterController, which stops or
            // slides at the colliders it meets.
            transform.position += new Vector3(motion.x, 0, motion.z);
            Bounds(out Vector3 min, out Vector3 max);
            isGrounded = false;
            Collider ground = null;
            float dy = motion.y;
            if (dy <= 0)
            {
                float best = float.MinValue;
                foreach (var other in Physics.SolidOthers(this))
                {
                    other.Bounds(out Vector3 omin, out Vector3 omax);
                    if (Physics.Across(min, max, omin, omax) && omax.y <= min.y + stepOffset + 0.01f && omax.y >= min.y + dy - 0.01f && omax.y > best)
                    {
                        best = omax.y;
                        ground = other;
                    }
                }
                if (ground != null)
                {
                    dy = best - min.y;
                    isGrounded = true;
                }
            }
            transform.position += new Vector3(0, dy, 0);
            if (ground != null)
                foreach (var mb in gameObject.components.OfType<MonoBehaviour>().ToArray())
                    Engine.Send(mb, "OnControllerColliderHit", new ControllerColliderHit { collider = ground });
        }
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The fall in this stub reads none of these fields, so drag and constraints have no
        /// effect, unlike Unity, where drag slows the body.
        /// </summary>
        public float mass = 1, drag, angularDrag = 0.05f;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        internal float fallSpeed;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public const float Gravity = 9.81f;
        const float Contact = 0.001f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        static Collider[] Live() { return Engine.World().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToArray(); }

        /// <summary>The solid colliders of the objects other than this one's.</summary>
        internal static IEnumerable<Collider> SolidOthers(Component self)
        {
            var root = self.transform.root;
            return Live().Where(c => !c.isTrigger && c.transform.root != root);
        }

        /// <summary>Whether two boxes overlap across x and z, as one standing above the other.</summary>
        internal static bool Across(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x < bmax.x && bmin.x < amax.x && amin.z < bmax.z && bmin.z < amax.z;
        }

        static bool Touch(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x <= bmax.x + Contact && bmin.x <= amax.x + Contact && amin.y <= bmax.y + Contact
                && bmin.y <= amax.y + Contact && amin.z <= bmax.z + Contact && bmin.z <= amax.z + Contact;
        }

        internal static void Step(float deltaTime)
        {
            Fall(deltaTime);
            var live = Live();
            var min = new Vector3[live.Length];
            var max = new Vector3[live.Length];
            var rigid = new bool[live.Length];
            for (int i = 0; i < live.Length; i++)
            {
                live[i].Bounds(out min[i], out max[i]);
                rigid[i] = live[i].HasBody;
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (!Touch(min[i], max[i], min[j], max[j]) || a.transform.root == b.transform.root) continue;
                    bool reported = rigid[i] || rigid[j] || (a.isTrigger || b.isTrigger) && (a is CharacterController || b is CharacterController);
                    if (reported) now.Add((a, b));
                }
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray())
                Report(pair.Item1, pair.Item2, pair.Item1.isTrigger || pair.Item2.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
            // Only trigger pairs get an exit message in this stub, and no Stay message is ever
            // sent, while Unity also sends OnCollisionExit, OnTriggerStay and OnCollisionStay.
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
                if (pair.Item1.isTrigger || pair.Item2.isTrigger) Report(pair.Item1, pair.Item2, "OnTriggerExit");
            touching = now;
        }

        static void Report(Collider a, Collider b, string message)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var mb in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    if (self.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy && mb.enabled)
                        Engine.Send(mb, message, message == "OnCollisionEnter" ? new Collision { collider = other } : (object)other);
        }

        /// <summary>A non-kinematic Rigidbody on a root object falls onto solid boxes below it, unless an
        /// enabled CharacterController drives that object.</summary>
        static void Fall(float deltaTime)
        {
            foreach (var body in Engine.World().Where(g => g.transform.parent == null && g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null).ToArray())
            {
                var controller = body.GetComponent<CharacterController>();
                if (body.isKinematic || controller != null && controller.enabled)
                {
                    body.fallSpeed = 0;
                    continue;
                }
                body.fallSpeed += Gravity * deltaTime;
                float drop = body.fallSpeed * deltaTime;
                var others = SolidOthers(body).ToArray();
                foreach (var own in body.GetComponentsInChildren<Collider>().Where(c => c.Solid))
                {
                    own.Bounds(out Vector3 min, out Vector3 max);
                    foreach (var other in others)
                    {
                        other.Bounds(out Vector3 omin, out Vector3 omax);
                        if (Across(min, max, omin, omax) && omax.y <= min.y + Contact && min.y - omax.y < drop)
                        {
                            drop = Math.Max(0, min.y - omax.y);
                            body.fallSpeed = 0;
                        }
                    }
                }
                body.transform.position += new Vector3(0, -drop, 0);
            }
        }

        /// <summary>The nearest solid collider on the ray within the distance; triggers and colliders the
        /// ray starts inside are passed through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            // Triggers are skipped in this stub, unlike Unity, whose Raycast hits triggers by
            // default because Physics.queriesHitTriggers starts out true.
            foreach (var c in Live().Where(c => !c.isTrigger))
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                if (Slab(ray, min, max, out float enter) && enter > 0 && enter <= best)
                {
                    best = enter;
                    hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * enter };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(Ray ray, Vector3 min, Vector3 max, out float enter)
        {
            float near = float.MinValue, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { enter = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            enter = near;
            return near <= far && far >= 0;
        }
    }
}
