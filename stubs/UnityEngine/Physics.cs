// Stand-in for the Unity engine's input, camera, 2D physics and line drawing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>The mouse, fed by the host.</summary>
    public static class Input
    {
        private static bool _down, _up;
        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 is ever fed, so any other button gives false here, unlike Unity, which
        /// also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && _down;
        public static bool GetMouseButtonUp(int button) => button == 0 && _up;

        public static void MouseDown(Vector3 position) { mousePosition = position; _down = true; }
        public static void MouseMove(Vector3 position) => mousePosition = position;
        public static void MouseUp(Vector3 position) { mousePosition = position; _up = true; }

        internal static void EndFrame() => _down = _up = false;
        internal static void Clear() { _down = _up = false; mousePosition = Vector3.zero; }
    }

    /// <summary>A flat camera: a screen point is the world point at the camera's position plus it.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // Returns the first Camera found under the roots, with no tag check, whereas
                // Unity's Camera.main gives the first enabled camera tagged MainCamera.
                foreach (var root in Engine.Roots)
                    foreach (var c in root.GetComponentsInChildren<Camera>())
                        return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3(position.x + transform.position.x, position.y + transform.position.y, position.z);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        /// <summary>The outline in the object's own units; a circle has none.</summary>
        internal virtual Vector2[] Outline => new Vector2[0];

        internal virtual bool OverlapPoint(Vector2 point) => Physics2D.Inside(Outline, transform.InverseTransformPoint(point));
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal float WorldRadius => radius * System.Math.Max(System.Math.Abs(transform.lossyScale.x), System.Math.Abs(transform.lossyScale.y));

        internal override bool OverlapPoint(Vector2 point) => ((Vector2)transform.InverseTransformPoint(point)).magnitude <= radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal override Vector2[] Outline
        {
            get
            {
                float x = size.x / 2, y = size.y / 2;
                return new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) };
            }
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];

        internal override Vector2[] Outline => points;
    }

    /// <summary>
    /// No gravity acts on bodies in this stub, unlike Unity, where a body falls under
    /// Physics2D.gravity by default.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1;
        public float drag { get; set; }
        public void AddForce(Vector2 force) => velocity = velocity + force / mass * Time.deltaTime;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public ContactPoint2D[] contacts { get; internal set; } = new ContactPoint2D[0];
        public Vector2 relativeVelocity { get; internal set; }
    }

    /// <summary>
    /// Rays are cast at a point (direction zero): every enabled collider of an active object under it.
    /// Bodies move by their velocity, slowed by drag; a body's circle that comes to touch another
    /// collider sends OnTriggerEnter2D, or OnCollisionEnter2D and bounces off.
    /// </summary>
    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() => _touching = new HashSet<(Collider2D, Collider2D)>();

        private static List<T> All<T>() => Engine.Roots.SelectMany(r => r.GetComponentsInChildren<T>()).ToList();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hits = RaycastAll(origin, direction);
            return hits.Length > 0 ? hits[0] : new RaycastHit2D();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) =>
            All<Collider2D>().Where(c => c.enabled && c.OverlapPoint(origin)).Select(c => new RaycastHit2D { collider = c }).ToArray();

        /// <summary>Whether a point is inside a polygon (even-odd).</summary>
        internal static bool Inside(Vector2[] v, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = v.Length - 1; i < v.Length; j = i++)
                if ((v[i].y > p.y) != (v[j].y > p.y) && p.x < v[i].x + (v[j].x - v[i].x) * (p.y - v[i].y) / (v[j].y - v[i].y))
                    inside = !inside;
            return inside;
        }

        /// <summary>Whether a circle touches a collider; if so, the nearest point of its edge and the way out.</summary>
        private static bool Touches(CircleCollider2D circle, Collider2D other, out Vector2 point, out Vector2 normal)
        {
            Vector2 c = circle.transform.position;
            float r = circle.WorldRadius;
            if (other is CircleCollider2D o)
            {
                Vector2 oc = o.transform.position;
                normal = (c - oc).magnitude > 0 ? (c - oc).normalized : new Vector2(0, 1);
                point = oc + normal * o.WorldRadius;
                return (c - oc).magnitude < r + o.WorldRadius;
            }
            Vector2[] v = other.Outline.Select(p => (Vector2)other.transform.TransformPoint(p)).ToArray();
            point = c;
            float best = float.MaxValue;
            for (int i = 0, j = v.Length - 1; i < v.Length; j = i++)
            {
                Vector2 ab = v[i] - v[j];
                float t = System.Math.Clamp(Vector2.Dot(c - v[j], ab) / System.Math.Max(Vector2.Dot(ab, ab), 1e-6f), 0, 1);
                Vector2 q = v[j] + ab * t;
                if ((c - q).magnitude < best) { best = (c - q).magnitude; point = q; }
            }
            bool inside = Inside(v, c);
            normal = (c - point).normalized * (inside ? -1 : 1);
            return inside || best < r;
        }

        private static void Send(Collider2D to, string message, object arg)
        {
            foreach (var b in to.gameObject._components.OfType<MonoBehaviour>().ToList())
                if (!b._destroyed) Engine.Call(b, message, arg);
        }

        internal static void Step(float deltaTime)
        {
            var touching = new HashSet<(Collider2D, Collider2D)>();
            var colliders = All<Collider2D>();
            foreach (var body in All<Rigidbody2D>())
            {
                body.velocity = body.velocity * (1 / (1 + deltaTime * body.drag));
                body.transform.position += (Vector3)(body.velocity * deltaTime);
                // Only a body's CircleCollider2D takes part here, so a body with only a box or
                // polygon collider passes through everything, unlike Unity.
                var circle = body.GetComponent<CircleCollider2D>();
                if (circle == null || !circle.enabled) continue;
                foreach (var other in colliders)
                {
                    if (!other.enabled || other.gameObject == body.gameObject || !Touches(circle, other, out var point, out var normal)) continue;
                    touching.Add((circle, other));
                    // Only the step in which a touch begins sends a message, and no Stay or Exit
                    // messages follow, unlike Unity, which sends both.
                    if (_touching.Contains((circle, other))) continue;
                    if (circle.isTrigger || other.isTrigger)
                    {
                        Send(other, "OnTriggerEnter2D", circle);
                        Send(circle, "OnTriggerEnter2D", other);
                        continue;
                    }
                    var otherBody = other.GetComponent<Rigidbody2D>();
                    Vector2 relative = body.velocity - (otherBody != null ? otherBody.velocity : Vector2.zero);
                    var contacts = new[] { new ContactPoint2D { point = point, normal = normal } };
                    Send(other, "OnCollisionEnter2D", new Collision2D { collider = circle, contacts = contacts, relativeVelocity = relative });
                    Send(circle, "OnCollisionEnter2D", new Collision2D { collider = other, contacts = contacts, relativeVelocity = relative });
                    // Bounce: out of the other collider, the velocity mirrored across its surface.
                    float along = Vector2.Dot(body.velocity, normal);
                    if (along < 0) body.velocity = body.velocity - normal * (2 * along);
                    Vector2 outside = point + normal * circle.WorldRadius;
                    body.transform.position = new Vector3(outside.x, outside.y, body.transform.position.z);
                }
            }
            _touching = touching;
        }
    }

    public class LineRenderer : Component, IDescribed
    {
        private Vector3[] _positions = new Vector3[0];
        public int positionCount => _positions.Length;

        public void SetVertexCount(int count) => System.Array.Resize(ref _positions, count);
        /// <summary>The text renderer draws no width.</summary>
        public void SetWidth(float start, float end) { }
        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
        public Vector3 GetPosition(int index) => _positions[index];
        public string Describe() => "(line of " + positionCount + " points)";
    }
}
