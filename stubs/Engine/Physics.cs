// Stand-in for the Unity engine's colliders and physics events: world-space box and sphere overlap tests, no rigid-body dynamics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // World centre and half size; radius >= 0 for a sphere.
        internal virtual void World(out Vector3 center, out Vector3 half, out float radius)
        {
            center = transform.position;
            half = Vector3.zero;
            radius = -1;
        }

        /// <summary>
        /// A rotated box is widened to the axis-aligned box around it, so tilted boxes overlap
        /// sooner than in Unity, which tests the oriented shape itself.
        /// </summary>
        internal Vector3 Box(Vector3 center, Vector3 size, out Vector3 half)
        {
            Vector3 h = Vector3.Scale(size / 2, transform.lossyScale);
            Quaternion r = transform.rotation;
            half = Abs(r * new Vector3(h.x, 0, 0)) + Abs(r * new Vector3(0, h.y, 0)) + Abs(r * new Vector3(0, 0, h.z));
            return transform.TransformPoint(center);
        }

        static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void World(out Vector3 c, out Vector3 half, out float radius)
        {
            c = Box(center, size, out half);
            radius = -1;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override void World(out Vector3 c, out Vector3 half, out float r)
        {
            Vector3 s = transform.lossyScale;
            c = transform.TransformPoint(center);
            r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            half = new Vector3(r, r, r);
        }
    }

    // A collider moved by Move; its overlap test is the box around its capsule.
    public class CharacterController : Collider
    {
        Vector3 _velocity;
        int _moveFrame = -10;

        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public Vector3 velocity { get { return Engine.frameCount - _moveFrame <= 1 ? _velocity : Vector3.zero; } }

        /// <summary>
        /// The motion is applied in full, with no blocking or sliding against other colliders and
        /// nothing returned, unlike Unity, where Move is stopped by colliders and returns collision
        /// flags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            _velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
            _moveFrame = Engine.frameCount;
        }

        internal override void World(out Vector3 c, out Vector3 half, out float r)
        {
            c = Box(center, new Vector3(radius * 2, height, radius * 2), out half);
            r = -1;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Vector3 relativeVelocity { get; internal set; }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> _ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore) _ignored.Add((collider1, collider2));
            else _ignored.Remove((collider1, collider2));
        }

        internal static void Reset()
        {
            _ignored.Clear();
            _touching.Clear();
        }

        // Pairs that start to overlap this frame: triggers get OnTriggerEnter, solid pairs OnCollisionEnter, on both objects.
        internal static void Step()
        {
            // No Stay or Exit messages are ever sent here, unlike Unity, which also sends
            // OnTriggerStay, OnTriggerExit, OnCollisionStay and OnCollisionExit.
            Collider[] all = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToArray();
            var center = new Vector3[all.Length];
            var half = new Vector3[all.Length];
            var radius = new float[all.Length];
            for (int i = 0; i < all.Length; i++) all[i].World(out center[i], out half[i], out radius[i]);
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || _ignored.Contains((a, b)) || _ignored.Contains((b, a))) continue;
                    if (!Overlap(center[i], half[i], radius[i], center[j], half[j], radius[j])) continue;
                    now.Add((a, b));
                    if (!_touching.Contains((a, b)) && !_touching.Contains((b, a))) entered.Add((a, b));
                }
            _touching = now;
            foreach (var (a, b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                    continue;
                }
                Vector3 v = Velocity(a) - Velocity(b);
                Send(a, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = v });
                Send(b, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = -v });
            }
        }

        static bool Overlap(Vector3 ca, Vector3 ha, float ra, Vector3 cb, Vector3 hb, float rb)
        {
            if (ra >= 0 && rb >= 0) return (ca - cb).magnitude < ra + rb;
            if (ra >= 0) return Overlap(cb, hb, rb, ca, ha, ra);
            if (rb >= 0)
            {
                var closest = new Vector3(Mathf.Clamp(cb.x, ca.x - ha.x, ca.x + ha.x), Mathf.Clamp(cb.y, ca.y - ha.y, ca.y + ha.y), Mathf.Clamp(cb.z, ca.z - ha.z, ca.z + ha.z));
                return (closest - cb).magnitude < rb;
            }
            return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y && Math.Abs(ca.z - cb.z) < ha.z + hb.z;
        }

        static Vector3 Velocity(Collider c)
        {
            var controller = c.GetComponent<CharacterController>();
            return controller != null ? controller.velocity : Vector3.zero;
        }

        static void Send(Collider target, string message, object arg)
        {
            if (!target) return;
            foreach (MonoBehaviour b in target.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (b.awoken && !b.destroyed) b.Call(message, arg);
        }
    }
}
