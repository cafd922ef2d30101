// Stand-in for Unity's 2D physics: axis-aligned boxes only. Rigidbody2D.velocity moves its
// object (gravity is not simulated); OnTriggerEnter2D and OnCollisionEnter2D are sent once when
// two enabled boxes of active objects begin to overlap and at least one carries a Rigidbody2D.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;
        public Vector3 min { get { return center - size * 0.5f; } }
        public Vector3 max { get { return center + size * 0.5f; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds { center = transform.position, size = Vector3.zero }; } }
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parentT)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
        internal bool Live { get { return enabled && !IsGone && gameObject.InScene && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
        public override Bounds bounds
        {
            get { return new Bounds { center = transform.position + (Vector3)offset, size = new Vector3(size.x, size.y, 0) }; }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() { touching.Clear(); ignored.Clear(); }

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        static IEnumerable<Collider2D> LiveColliders()
        {
            return Engine.All.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled);
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }

        /// <summary>With a zero direction: the collider under the point, as the scripts use it.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction argument is ignored in this stub: it returns the last live collider
            // whose box contains the origin, in reverse object order. Unity casts a ray from the
            // origin along the direction and returns the first collider it meets.
            foreach (var c in LiveColliders().Reverse())
            {
                var b = c.bounds;
                if (origin.x >= b.min.x && origin.x <= b.max.x && origin.y >= b.min.y && origin.y <= b.max.y)
                    return new RaycastHit2D { collider = c };
            }
            return new RaycastHit2D();
        }

        internal static void Simulate(float dt)
        {
            foreach (var rb in Engine.All.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null).ToList())
                if (rb.velocity != Vector2.zero) rb.transform.position += (Vector3)(rb.velocity * dt);

            var all = LiveColliders().ToList();
            var bodies = all.ToDictionary(c => c, c => c.attachedRigidbody);
            var boxes = all.ToDictionary(c => c, c => c.bounds);
            var now = new HashSet<(Collider2D, Collider2D)>();
            var begun = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                var a = all[i];
                if (bodies[a] == null) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    var b = all[j];
                    if (i == j || bodies[b] == (object)bodies[a] || (bodies[b] != null && j < i)) continue;
                    if (ignored.Contains((a, b)) || !Overlap(boxes[a], boxes[b])) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) begun.Add((a, b));
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            foreach (var (a, b) in begun)
            {
                if (!a.Live || !b.Live) continue;
                bool trigger = a.isTrigger || b.isTrigger;
                Send(a, b, trigger);
                if (b.Live) Send(b, a, trigger);
            }
        }

        static void Send(Collider2D self, Collider2D other, bool trigger)
        {
            foreach (var mb in self.gameObject.GetComponents<MonoBehaviour>())
            {
                // Disabled scripts get no message in this stub. Unity sends collision and trigger
                // enter messages to disabled MonoBehaviours too.
                if (!mb.enabled) continue;
                if (trigger) Engine.Message(mb, "OnTriggerEnter2D", other);
                else Engine.Message(mb, "OnCollisionEnter2D", new Collision2D { collider = other });
            }
        }
    }
}
