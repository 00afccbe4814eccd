// A stand-in for the Unity engine (not Unity's code): 2D physics with axis-aligned boxes. A body
// with gravity is pushed out of the solid boxes of objects without a Rigidbody2D; bodies meet each
// other only through triggers, and a trigger meets only solid boxes. Layer "die" touches nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Step applies gravity and velocity to each live Rigidbody2D and pushes its solid colliders
    /// out of solid boxes along the axis of least overlap, stopping any velocity into the wall. It
    /// then pairs the active colliders and keeps the touching ones in the shared touching set, so
    /// enter messages go only to pairs that are new since the last step. The queries read the same
    /// boxes, filtered by layer bit through Active.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;
    }

    public class Collider2D : Component
    {
        public bool isTrigger, enabled = true;
        public Vector2 offset;
        internal Vector2 extent;
        /// <summary>
        /// Unlike Unity, which scales and rotates a collider with its transform, these bounds use
        /// only position, offset and size.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position + (Vector3)offset, extent);
        internal Rigidbody2D body => GetComponent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get => extent; set => extent = value; }
    }

    public struct ContactPoint2D
    {
        public Vector2 point, normal;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "", "", "", "", "", "", "", "player", "hit", "enemy", "die" };
        public static int NameToLayer(string layerName) => System.Array.IndexOf(names, layerName);
    }

    public static class Physics2D
    {
        const float Touch = 0.001f;
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly int die = LayerMask.NameToLayer("die");

        static List<Collider2D> Active(int layerMask) =>
            Engine.Live<Collider2D>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0).ToList();

        static bool Touches(Bounds a, Bounds b) =>
            a.min.x <= b.max.x + Touch && b.min.x <= a.max.x + Touch && a.min.y <= b.max.y + Touch && b.min.y <= a.max.y + Touch;

        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) =>
            OverlapBoxAll(point, size, angle, layerMask).FirstOrDefault();

        /// <summary>The boxes touching an axis-aligned box; the angle is not used.</summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask) =>
            Active(layerMask).Where(c => Touches(c.bounds, new Bounds(point, size))).ToArray();

        /// <summary>The nearest box that the ray enters within the distance, triggers included.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var nearest = new RaycastHit2D();
            float best = distance;
            foreach (Collider2D c in Active(layerMask))
            {
                Bounds b = c.bounds;
                float near = 0, far = distance;
                for (int axis = 0; axis < 2; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? direction.x : direction.y;
                    float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
                    if (d == 0)
                    {
                        if (o < lo || o > hi) near = far + 1;
                        continue;
                    }
                    near = System.Math.Max(near, System.Math.Min((lo - o) / d, (hi - o) / d));
                    far = System.Math.Min(far, System.Math.Max((lo - o) / d, (hi - o) / d));
                }
                if (near <= far && near <= best)
                {
                    best = near;
                    nearest = new RaycastHit2D { collider = c };
                }
            }
            return nearest;
        }

        /// <summary>Moves the bodies, pushes them out of solid boxes, then sends enter and exit messages.</summary>
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Active(~(1 << die));
            foreach (Rigidbody2D rb in Engine.Live<Rigidbody2D>())
            {
                if (!rb.isKinematic) rb.velocity += Vector2.up * (-9.81f * rb.gravityScale * dt);
                rb.transform.position += (Vector3)(rb.velocity * dt);
                if (rb.isKinematic || rb.gameObject.layer == die) continue;
                foreach (Collider2D own in rb.gameObject.components.OfType<Collider2D>().Where(c => !c.isTrigger && c.enabled))
                {
                    foreach (Collider2D wall in colliders.Where(c => !c.isTrigger && c.body == null))
                    {
                        Bounds a = own.bounds, b = wall.bounds;
                        var (dx, dy) = Overlap(a, b);
                        if (dx <= 0 || dy <= 0) continue;
                        if (dx < dy)
                        {
                            float side = a.center.x < b.center.x ? -1 : 1;
                            rb.transform.position += new Vector3(side * dx, 0);
                            if (rb.velocity.x * side < 0) rb.velocity.x = 0;
                        }
                        else
                        {
                            float side = a.center.y < b.center.y ? -1 : 1;
                            rb.transform.position += new Vector3(0, side * dy);
                            if (rb.velocity.y * side < 0) rb.velocity.y = 0;
                        }
                    }
                }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (a.gameObject == b.gameObject || (a.body == null && b.body == null) || (a.isTrigger && b.isTrigger)
                        || (!trigger && a.body != null && b.body != null) || !Touches(a.bounds, b.bounds)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Engine.Send(a.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : (object)Contact(a, b));
                    Engine.Send(b.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : (object)Contact(b, a));
                }
            }
            // Exit goes only to solid pairs and no Stay message is ever sent, unlike Unity, which
            // also sends OnTriggerExit2D and the Stay callbacks.
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && !p.Item1.isTrigger && !p.Item2.isTrigger))
            {
                if (!a.destroyed) Engine.Send(a.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = b.gameObject });
                if (!b.destroyed) Engine.Send(b.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = a.gameObject });
            }
            touching = now;
        }

        static (float dx, float dy) Overlap(Bounds a, Bounds b) => (
            System.Math.Min(a.max.x, b.max.x) - System.Math.Max(a.min.x, b.min.x),
            System.Math.Min(a.max.y, b.max.y) - System.Math.Max(a.min.y, b.min.y));

        // The two ends of the shared edge, each with a normal pointing from the other box towards self.
        static Collision2D Contact(Collider2D self, Collider2D other)
        {
            Bounds a = self.bounds, b = other.bounds;
            var (dx, dy) = Overlap(a, b);
            Vector2 normal, from, to;
            if (dx < dy)
            {
                bool left = a.center.x < b.center.x;
                float x = left ? b.min.x : b.max.x;
                normal = new Vector2(left ? -1 : 1, 0);
                from = new Vector2(x, System.Math.Max(a.min.y, b.min.y));
                to = new Vector2(x, System.Math.Min(a.max.y, b.max.y));
            }
            else
            {
                bool below = a.center.y < b.center.y;
                float y = below ? b.min.y : b.max.y;
                normal = new Vector2(0, below ? -1 : 1);
                from = new Vector2(System.Math.Max(a.min.x, b.min.x), y);
                to = new Vector2(System.Math.Min(a.max.x, b.max.x), y);
            }
            return new Collision2D
            {
                gameObject = other.gameObject,
                contacts = new[] { new ContactPoint2D { point = from, normal = normal }, new ContactPoint2D { point = to, normal = normal } }
            };
        }
    }
}
