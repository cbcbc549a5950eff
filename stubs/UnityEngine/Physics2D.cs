// Stand-in for Unity's 2D physics: not Unity. Colliders are axis-aligned boxes (rotation and scale
// ignored); a body falls with gravity and stops against solid colliders; trigger messages are sent
// while a trigger overlaps another collider and one of the two has a Rigidbody2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
        public bool isTrigger;

        internal Vector2 Center { get { return (Vector2)transform.position + offset; } }
        internal bool Live { get { return this && enabledValue && gameObject.activeInHierarchy; } }
        internal bool Overlaps(Collider2D o)
        {
            Vector2 d = Center - o.Center;
            return Mathf.Abs(d.x) < (size.x + o.size.x) / 2 && Mathf.Abs(d.y) < (size.y + o.size.y) / 2;
        }
        internal Rigidbody2D Body { get { return GetComponentInParent<Rigidbody2D>(); } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance, fraction;
        public Transform transform { get { return collider ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() { touching.Clear(); }

        static IEnumerable<Collider2D> Colliders()
        {
            return StandIn.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.Live);
        }

        /// <summary>
        /// Callers default the mask to -1, every layer; Unity's default for these queries,
        /// DefaultRaycastLayers, leaves out the Ignore Raycast layer.
        /// </summary>
        static bool InMask(Collider2D c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

        /// <summary>
        /// No OnCollisionEnter2D, OnCollisionStay2D or OnCollisionExit2D is sent for solid
        /// contacts, which Unity does send; a blocked body only loses its velocity on that axis.
        /// </summary>
        internal static void Step(float dt)
        {
            Collider2D[] all = Colliders().ToArray();
            foreach (Rigidbody2D rb in StandIn.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToArray())
            {
                rb.velocity += gravity * rb.gravityScale * dt;
                // Only colliders on the body's own object block it; in Unity a collider on a child
                // object also belongs to the parent's body and moves with it.
                Collider2D[] own = rb.gameObject.components.OfType<Collider2D>().Where(c => c.Live && !c.isTrigger).ToArray();
                Collider2D[] solids = all.Where(c => !c.isTrigger && c.Body != rb).ToArray();
                Move(rb, own, solids, new Vector2(rb.velocity.x * dt, 0));
                Move(rb, own, solids, new Vector2(0, rb.velocity.y * dt));
            }
            all = Colliders().ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && (a.Body || b.Body) && a.Body != b.Body && a.Overlaps(b))
                        now.Add((a, b));
                }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Tell(a, b, message);
            }
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p)).ToArray())
                if (a.Live && b.Live) Tell(a, b, "OnTriggerExit2D");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (a.Live && b.Live) StandIn.Call(m, message, b);
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (a.Live && b.Live) StandIn.Call(m, message, a);
        }

        static void Move(Rigidbody2D rb, Collider2D[] own, Collider2D[] solids, Vector2 step)
        {
            rb.transform.position += (Vector3)step;
            foreach (Collider2D mine in own)
                foreach (Collider2D other in solids)
                {
                    if (!mine.Overlaps(other)) continue;
                    Vector2 d = mine.Center - other.Center;
                    // Penetration on each axis; a graze of under 0.01 on the other axis (a body
                    // resting on two floor boxes side by side) does not block.
                    float pushX = (mine.size.x + other.size.x) / 2 - Mathf.Abs(d.x), pushY = (mine.size.y + other.size.y) / 2 - Mathf.Abs(d.y);
                    if (step.x != 0 && pushY > 0.01f)
                    {
                        rb.transform.position += new Vector3(step.x > 0 ? -pushX : pushX, 0);
                        rb.velocity = new Vector2(0, rb.velocity.y);
                    }
                    else if (step.y != 0 && pushX > 0.01f)
                    {
                        rb.transform.position += new Vector3(0, step.y > 0 ? -pushY : pushY);
                        rb.velocity = new Vector2(rb.velocity.x, 0);
                    }
                }
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
        {
            return Colliders().Where(c => InMask(c, layerMask)).Where(c =>
            {
                Vector2 d = point - c.Center;
                float dx = Mathf.Max(Mathf.Abs(d.x) - c.size.x / 2, 0), dy = Mathf.Max(Mathf.Abs(d.y) - c.size.y / 2, 0);
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = -1) { return OverlapCircle(point, 0f, layerMask); }

        /// <summary>The nearest collider on the mask that the segment from start to end crosses.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1)
        {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 d = end - start;
            foreach (Collider2D c in Colliders().Where(c => InMask(c, layerMask)))
            {
                float enter = 0f, exit = 1f;
                Vector2 min = c.Center - c.size / 2, max = c.Center + c.size / 2;
                if (!Slab(start.x, d.x, min.x, max.x, ref enter, ref exit) || !Slab(start.y, d.y, min.y, max.y, ref enter, ref exit)) continue;
                if (!best.collider || enter < best.fraction)
                    best = new RaycastHit2D { collider = c, fraction = enter, point = start + d * enter, distance = d.magnitude * enter };
            }
            return best;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit)
        {
            if (Mathf.Abs(dir) < 1e-7f) return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            enter = Mathf.Max(enter, Mathf.Min(t1, t2));
            exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            return enter <= exit;
        }
    }
}
