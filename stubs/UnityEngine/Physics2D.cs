// Stand-in for Unity's 2D physics: colliders as boxes and circles in world space, point and ray
// queries, MovePosition and velocity on rigidbodies, and trigger enter/stay/exit messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal Vector3 Center { get { return transform.TransformPoint(offset); } }

        internal virtual Vector2 HalfSize { get { return Vector2.zero; } }

        public Bounds bounds
        {
            get
            {
                var half = HalfSize;
                return new Bounds(Center, new Vector3(half.x * 2f, half.y * 2f, 0f));
            }
        }

        internal virtual bool Contains(Vector2 point)
        {
            var b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 HalfSize
        {
            get
            {
                var s = transform.lossyScale;
                return new Vector2(Mathf.Abs(size.x * s.x) / 2f, Mathf.Abs(size.y * s.y) / 2f);
            }
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        float WorldRadius
        {
            get
            {
                var s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        internal override Vector2 HalfSize { get { return new Vector2(WorldRadius, WorldRadius); } }

        internal override bool Contains(Vector2 point) { return ((Vector2)Center - point).sqrMagnitude <= WorldRadius * WorldRadius; }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public sealed class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public float mass = 1f;
        public Vector2 velocity;
        [System.NonSerialized] internal Vector2? move;
        [System.NonSerialized] int move_frame;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>Moves the body at the next physics step by the step from where it is now to
        /// the position (the last call of a frame counts). A tween moving the transform meanwhile
        /// keeps its part, as Unity's frames between physics steps let it; a body not simulated at
        /// that step (its object inactive) drops the move.</summary>
        public void MovePosition(Vector2 position)
        {
            move = position - this.position;
            move_frame = Time.frameCount;
        }

        internal void Step()
        {
            // No gravity is ever applied here, though Unity accelerates Dynamic bodies by gravity;
            // bodies also pass through solid colliders with no response.
            if (move.HasValue && move_frame >= Time.frameCount - 1)
                position += move.Value;
            else if (bodyType != RigidbodyType2D.Static && velocity != Vector2.zero)
                position += velocity * Time.fixedDeltaTime;
            move = null;
        }

        public void AddForce(Vector2 force) { velocity += force * (Time.fixedDeltaTime / mass); }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public Vector2 point { get; internal set; }

        public float distance { get; internal set; }

        public Transform transform { get { return collider == null ? null : collider.transform; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static Vector2 gravity = new Vector2(0f, -9.81f);

        static IEnumerable<Collider2D> Live() { return EngineLoop.LiveComponents().OfType<Collider2D>(); }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore)
            {
                ignored.Add((collider1, collider2));
                ignored.Add((collider2, collider1));
            }
            else
            {
                ignored.Remove((collider1, collider2));
                ignored.Remove((collider2, collider1));
            }
        }

        /// <summary>The collider under a point that is nearest the camera (lowest z), the newest
        /// on a tie.</summary>
        internal static Collider2D Pick(Vector2 point)
        {
            return Live().Where(c => c.Contains(point)).Reverse().OrderBy(c => c.transform.position.z).FirstOrDefault();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            var dir = direction.sqrMagnitude > 0f ? direction / direction.magnitude : Vector2.zero;
            RaycastHit2D best = default(RaycastHit2D);
            float best_distance = float.PositiveInfinity;
            foreach (var c in Live())
            {
                float d;
                if (c.Contains(origin))
                    d = 0f;
                else if (dir == Vector2.zero || !Enter(c.bounds, origin, dir, out d) || d > distance)
                    continue;
                if (d < best_distance)
                {
                    best_distance = d;
                    best = new RaycastHit2D { collider = c, distance = d, point = origin + dir * d };
                }
            }
            return best;
        }

        static bool Enter(Bounds b, Vector2 origin, Vector2 dir, out float distance)
        {
            float near = 0f, far = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? dir.x : dir.y;
                float min = axis == 0 ? b.min.x : b.min.y, max = axis == 0 ? b.max.x : b.max.y;
                if (Mathf.Abs(v) < 1e-8f)
                {
                    if (o < min || o > max)
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (min - o) / v, t2 = (max - o) / v;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }

        /// <summary>One physics step: rigidbodies move, then trigger contacts are reported.</summary>
        internal static void Simulate()
        {
            foreach (var body in EngineLoop.LiveComponents().OfType<Rigidbody2D>().ToArray())
                body.Step();
            var live = Live().ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    // Circles overlap here as their bounding boxes, not as circles as in Unity.
                    // Pairs without a trigger get no OnCollision messages here, though Unity sends
                    // them.
                    if ((a.isTrigger || b.isTrigger) && (a.attachedRigidbody != null || b.attachedRigidbody != null)
                        && !ignored.Contains((a, b)) && a.bounds.Intersects(b.bounds))
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var pair in touching.ToArray())
                if (!now.Contains(pair))
                {
                    touching.Remove(pair);
                    Report(pair, "OnTriggerExit2D");
                }
            foreach (var pair in now)
                Report(pair, touching.Add(pair) ? "OnTriggerEnter2D" : "OnTriggerStay2D");
        }

        static void Report((Collider2D, Collider2D) pair, string message)
        {
            Tell(pair.Item1, pair.Item2, message);
            Tell(pair.Item2, pair.Item1, message);
        }

        static void Tell(Collider2D self, Collider2D other, string message)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy)
                return;
            foreach (var c in self.gameObject.GetComponents<MonoBehaviour>())
                if (c.IsLive)
                    EngineLoop.Send(c, message, other);
        }
    }
}
