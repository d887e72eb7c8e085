// Stand-in for the Unity engine's 2D physics: Rigidbody2D moved each frame under gravity, box
// colliders as rotated boxes, and OnTriggerEnter2D when two boxes start to overlap while one side
// has a simulated Rigidbody2D on it or a parent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool simulated = true;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        /// <summary>
        /// The four corners in world space.
        /// </summary>
        internal Vector2[] Corners()
        {
            float angle = transform.Angle * Mathf.PI / 180f;
            var ax = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
            var ay = new Vector2(-ax.y, ax.x);
            Vector2 center = (Vector2)transform.position + ax * offset.x + ay * offset.y;
            Vector2 hx = ax * (size.x / 2f);
            Vector2 hy = ay * (size.y / 2f);
            return new[] { center - hx - hy, center + hx - hy, center + hx + hy, center - hx + hy };
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            _contacts.Clear();
        }

        internal static void Step(float dt)
        {
            var live = Host.Objects.Where(o => !o.destroyed && o.activeInHierarchy).ToList();
            foreach (Rigidbody2D body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null && b.simulated))
            {
                body.velocity = body.velocity + gravity * (body.gravityScale * dt);
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
            }

            var colliders = live.SelectMany(o => o.Components.OfType<BoxCollider2D>()).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (BoxCollider2D a in colliders)
            {
                Rigidbody2D body = a.Body;
                if (body == null || !body.simulated) continue;
                foreach (BoxCollider2D b in colliders)
                {
                    if (b.Body == body || !(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
                    var pair = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    if (touching.Add(pair) && !_contacts.Contains(pair)) Enter(pair.Item1, pair.Item2);
                }
            }
            _contacts = touching;
        }

        /// <summary>
        /// Sent to the behaviours of both colliders' objects and of each rigidbody's object.
        /// </summary>
        static void Enter(Collider2D a, Collider2D b)
        {
            Notify(a.gameObject, b);
            Notify(b.gameObject, a);
            Rigidbody2D bodyA = a.Body, bodyB = b.Body;
            if (bodyA != null && bodyA.gameObject != a.gameObject) Notify(bodyA.gameObject, b);
            if (bodyB != null && bodyB.gameObject != b.gameObject) Notify(bodyB.gameObject, a);
        }

        static void Notify(GameObject go, Collider2D other)
        {
            foreach (MonoBehaviour m in go.Components.OfType<MonoBehaviour>().ToList()) Host.Send(m, "OnTriggerEnter2D", other);
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2[] ca = a.Corners(), cb = b.Corners();
            foreach (Vector2[] box in new[] { ca, cb })
            {
                for (int i = 0; i < 2; i++)
                {
                    Vector2 edge = box[i + 1] - box[i];
                    var axis = new Vector2(-edge.y, edge.x);
                    float minA = ca.Min(p => p.x * axis.x + p.y * axis.y), maxA = ca.Max(p => p.x * axis.x + p.y * axis.y);
                    float minB = cb.Min(p => p.x * axis.x + p.y * axis.y), maxB = cb.Max(p => p.x * axis.x + p.y * axis.y);
                    if (maxA <= minB || maxB <= minA) return false;
                }
            }
            return true;
        }
    }
}
