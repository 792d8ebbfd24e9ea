// 替身：Unity 的 2D 物理（包围盒查询、触发/碰撞消息、刚体按速度移动与重力、向下落时停在第一个实体碰撞体上）
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Extents { get { return Vector2.zero; } }
        /// <summary>
        /// Boxes ignore rotation, and a circle scales its radius on each axis separately; Unity
        /// rotates boxes and scales a circle by the larger axis.
        /// </summary>
        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            Vector2 e = Extents;
            float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y, ex = Math.Abs(e.x * s.x), ey = Math.Abs(e.y * s.y);
            min = new Vector2(cx - ex, cy - ey);
            max = new Vector2(cx + ex, cy + ey);
        }
        internal Rigidbody2D body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Extents { get { return new Vector2(size.x / 2, size.y / 2); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Extents { get { return new Vector2(radius, radius); } }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public void AddForce(Vector2 force) { velocity += new Vector2(force.x / mass * Time.fixedDeltaTime, force.y / mass * Time.fixedDeltaTime); }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D)> s_contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders()
        {
            return Host.LiveObjects().SelectMany(g => g.m_components.OfType<Collider2D>())
                .Where(c => c.enabled && (c.Extents.x != 0 || c.Extents.y != 0)).ToList();
        }
        static bool InMask(Collider2D c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

        /// <summary>
        /// Tests the circle against each collider's axis-aligned box and returns the first match in
        /// list order, not an exact shape test as in Unity.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders())
            {
                if (!InMask(c, layerMask)) continue;
                c.Bounds(out Vector2 min, out Vector2 max);
                float dx = Math.Max(min.x - point.x, Math.Max(0, point.x - max.x));
                float dy = Math.Max(min.y - point.y, Math.Max(0, point.y - max.y));
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }
        public static Collider2D OverlapArea(Vector2 a, Vector2 b, int layerMask)
        {
            Vector2 lo = new Vector2(Math.Min(a.x, b.x), Math.Min(a.y, b.y)), hi = new Vector2(Math.Max(a.x, b.x), Math.Max(a.y, b.y));
            foreach (Collider2D c in Colliders())
            {
                if (!InMask(c, layerMask)) continue;
                c.Bounds(out Vector2 min, out Vector2 max);
                if (min.x <= hi.x && max.x >= lo.x && min.y <= hi.y && max.y >= lo.y) return c;
            }
            return null;
        }
        public static Collider2D OverlapPoint(Vector2 p, int layerMask) { return OverlapArea(p, p, layerMask); }
        /// <summary>
        /// Samples 21 evenly spaced points instead of casting, so thin colliders between samples
        /// are missed, and the hit carries only the collider.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            for (int i = 0; i <= 20; i++)
            {
                Vector2 p = new Vector2(start.x + (end.x - start.x) * i / 20f, start.y + (end.y - start.y) * i / 20f);
                Collider2D c = OverlapPoint(p, layerMask);
                if (c != null) return new RaycastHit2D { collider = c };
            }
            return new RaycastHit2D();
        }

        internal static void Simulate(float dt)
        {
            List<Collider2D> all = Colliders();
            foreach (Rigidbody2D rb in Host.LiveObjects().SelectMany(g => g.m_components.OfType<Rigidbody2D>()).ToList())
            {
                if (rb.bodyType == RigidbodyType2D.Static) continue;
                // Only the y part of gravity is applied, and movement is clipped only when falling
                // onto a solid top; Unity applies the full vector and resolves collisions in every
                // direction.
                if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += new Vector2(0, gravity.y * rb.gravityScale * dt);
                float dx = rb.velocity.x * dt, dy = rb.velocity.y * dt;
                if (dy < 0)
                {
                    foreach (Collider2D own in all.Where(c => !c.isTrigger && c.body == rb))
                    {
                        own.Bounds(out Vector2 a0, out Vector2 a1);
                        foreach (Collider2D other in all)
                        {
                            if (other.isTrigger || other.body == rb) continue;
                            other.Bounds(out Vector2 b0, out Vector2 b1);
                            bool across = a0.x + dx < b1.x && a1.x + dx > b0.x;
                            if (across && a0.y >= b1.y - 0.25f && a0.y + dy < b1.y) dy = Math.Max(dy, b1.y - a0.y);
                        }
                    }
                    if (dy > rb.velocity.y * dt) rb.velocity = new Vector2(rb.velocity.x, 0);
                }
                rb.transform.position += new Vector3(dx, dy, 0);
            }
            Contacts(all);
        }

        static void Contacts(List<Collider2D> all)
        {
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            Vector2[] mins = new Vector2[all.Count], maxs = new Vector2[all.Count];
            Rigidbody2D[] bodies = all.Select(c => c.body).ToArray();
            for (int i = 0; i < all.Count; i++) all[i].Bounds(out mins[i], out maxs[i]);
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || (bodies[i] != null && bodies[i] == bodies[j])) continue;
                    if (mins[i].x < maxs[j].x && maxs[i].x > mins[j].x && mins[i].y < maxs[j].y && maxs[i].y > mins[j].y)
                        now.Add(a.m_id < b.m_id ? (a, b) : (b, a));
                }
            foreach ((Collider2D a, Collider2D b) in now)
                if (!s_contacts.Contains((a, b))) Notify(a, b, true);
            foreach ((Collider2D a, Collider2D b) in s_contacts)
                if (!now.Contains((a, b)) && a && b) Notify(a, b, false);
            s_contacts.Clear();
            s_contacts.UnionWith(now);
        }
        static void Notify(Collider2D a, Collider2D b, bool enter)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            // No OnCollisionExit2D and no Stay message is ever sent, unlike Unity.
            if (!trigger && !enter) return;
            Send(a, b, trigger, enter);
            Send(b, a, trigger, enter);
        }
        static void Send(Collider2D self, Collider2D other, bool trigger, bool enter)
        {
            if (!self || !self.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour mb in self.gameObject.m_components.OfType<MonoBehaviour>().ToList())
            {
                // Disabled scripts are skipped, whereas Unity also sends these messages to
                // disabled MonoBehaviours.
                if (!mb.enabled) continue;
                if (trigger) Host.Send(mb, enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", other);
                else Host.Send(mb, "OnCollisionEnter2D", new Collision2D { collider = other });
            }
        }
    }
}
