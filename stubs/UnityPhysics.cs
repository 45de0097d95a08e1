// Stand-in for the Unity engine's physics (not the engine): rigidbodies move by their velocity each fixed
// step, box colliders answer line casts and overlaps, and contacts that begin send OnTriggerEnter2D (2D) or
// OnCollisionEnter (3D) to both objects. No forces, no gravity, no solving.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        internal static readonly List<Rigidbody2D> all = new List<Rigidbody2D>();
        public Vector2 velocity;
        public bool isKinematic;
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
        internal override void Attached() => all.Add(this);
        internal override void Detached() => all.Remove(this);
    }

    /// <summary>A box, turned and scaled with its transform.</summary>
    public class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> all = new List<Collider2D>();
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        internal override void Attached() => all.Add(this);
        internal override void Detached() => all.Remove(this);

        internal Vector2 Center => transform.TransformPoint(offset);
        internal Vector2 AxisX => ((Vector2)(transform.rotation * Vector3.right)).normalized;
        internal Vector2 AxisY { get { Vector2 u = AxisX; return new Vector2(-u.y, u.x); } }
        internal Vector2 Half { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2; } }
        Vector2 Local(Vector2 p) { Vector2 d = p - Center; return new Vector2(Vector2.Dot(d, AxisX), Vector2.Dot(d, AxisY)); }

        // Strictly inside: a point on the surface, where a bounce leaves the arrow, is outside.
        internal bool Inside(Vector2 p) { Vector2 l = Local(p), h = Half; return Math.Abs(l.x) < h.x - 1e-4f && Math.Abs(l.y) < h.y - 1e-4f; }

        internal float Distance(Vector2 p)
        {
            Vector2 l = Local(p), h = Half;
            return new Vector2(Math.Max(Math.Abs(l.x) - h.x, 0), Math.Max(Math.Abs(l.y) - h.y, 0)).magnitude;
        }

        /// <summary>Where the segment a-b enters the box, as a fraction of it, and the face's normal.</summary>
        internal bool Cast(Vector2 a, Vector2 b, out float enter, out Vector2 normal)
        {
            Vector2 p = Local(a), d = Local(b) - p, h = Half;
            Vector2[] axes = { AxisX, AxisY };
            enter = float.NegativeInfinity;
            normal = Vector2.zero;
            float exit = float.PositiveInfinity;
            for (int k = 0; k < 2; k++)
            {
                float pk = k == 0 ? p.x : p.y, dk = k == 0 ? d.x : d.y, hk = k == 0 ? h.x : h.y;
                if (Math.Abs(dk) < 1e-9f) { if (Math.Abs(pk) > hk) return false; continue; }
                float t1 = (-hk - pk) / dk, t2 = (hk - pk) / dk;
                if (Math.Min(t1, t2) > enter) { enter = Math.Min(t1, t2); normal = axes[k] * -Math.Sign(dk); }
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter >= 0 && enter <= 1 && enter < exit;
        }

        internal bool Overlaps(Collider2D o)
        {
            Vector2 c = o.Center - Center, h1 = Half, h2 = o.Half;
            foreach (Vector2 axis in new[] { AxisX, AxisY, o.AxisX, o.AxisY })
            {
                float r1 = h1.x * Math.Abs(Vector2.Dot(AxisX, axis)) + h1.y * Math.Abs(Vector2.Dot(AxisY, axis));
                float r2 = h2.x * Math.Abs(Vector2.Dot(o.AxisX, axis)) + h2.y * Math.Abs(Vector2.Dot(o.AxisY, axis));
                if (Math.Abs(Vector2.Dot(c, axis)) >= r1 + r2) return false;
            }
            return true;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Vector2 point, normal;
        public float fraction;
        public Collider2D collider;
        public Transform transform => collider ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~4;
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Live(int mask) =>
            Collider2D.all.Where(c => c.enabled && c.gameObject.activeInHierarchy && (mask & 1 << c.gameObject.layer) != 0);

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers) =>
            LinecastAll(start, end, layerMask).FirstOrDefault();

        /// <summary>Every collider the segment enters, nearest first; one that holds the start is not met.</summary>
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit2D>();
            // Skipping a collider that holds the start matches Unity only when
            // Physics2D.queriesStartInColliders is off. Unity's default has it on, and then such a
            // collider is returned as a hit too.
            foreach (Collider2D c in Live(layerMask).ToList())
                if (!c.Inside(start) && c.Cast(start, end, out float t, out Vector2 n))
                    hits.Add(new RaycastHit2D { point = start + (end - start) * t, normal = n, fraction = t, collider = c });
            return hits.OrderBy(h => h.fraction).ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            Live(layerMask).FirstOrDefault(c => radius <= 0 ? c.Inside(point) : c.Distance(point) <= radius);

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            Live(layerMask).Where(c => c.Distance(point) <= radius).ToArray();

        /// <summary>
        /// Here contact begins between any two live colliders on different objects, with no
        /// Rigidbody2D needed and no layer collision matrix, and it always sends OnTriggerEnter2D.
        /// Unity needs a Rigidbody2D on one of the pair, filters pairs by the matrix, and sends
        /// OnCollisionEnter2D instead unless a collider is a trigger.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody2D rb in Rigidbody2D.all.ToArray())
                if (rb.gameObject.activeInHierarchy && rb.velocity != Vector2.zero) rb.position += rb.velocity * Time.fixedDeltaTime;
            var live = Live(-1).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (live[i].gameObject != live[j].gameObject && live[i].Overlaps(live[j])) now.Add((live[i], live[j]));
            var begun = now.Where(p => !touching.Contains(p)).ToList();
            touching = now;
            foreach (var (a, b) in begun)
            {
                Engine.Message(a.gameObject, "OnTriggerEnter2D", b);
                Engine.Message(b.gameObject, "OnTriggerEnter2D", a);
            }
        }
    }

    /// <summary>A 3D box, axis-aligned, scaled with its transform.</summary>
    public class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override void Attached() => all.Add(this);
        internal override void Detached() => all.Remove(this);
        internal Vector3 Center => transform.TransformPoint(center);
        internal Vector3 Half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static List<Collider> Live => Collider.all.Where(c => c.gameObject.activeInHierarchy).ToList();

        /// <summary>
        /// As in the 2D step, a pair here needs no Rigidbody and layers are not checked. Unity
        /// sends OnCollisionEnter only when one of the pair has a Rigidbody and neither collider is
        /// a trigger.
        /// </summary>
        internal static void Step()
        {
            var live = Live;
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Vector3 d = live[i].Center - live[j].Center, h = live[i].Half + live[j].Half;
                    if (Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z) now.Add((live[i], live[j]));
                }
            var begun = now.Where(p => !touching.Contains(p)).ToList();
            touching = now;
            foreach (var (a, b) in begun)
            {
                Engine.Message(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                Engine.Message(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
            }
        }
    }
}
