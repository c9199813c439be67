// Stand-in for the Unity engine's input, camera, 2D physics and line drawing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The mouse, fed by the host.</summary>
    public static class Input
    {
        private static bool _down, _up, _held;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && _down;
        public static bool GetMouseButtonUp(int button) => button == 0 && _up;
        public static bool GetMouseButton(int button) => button == 0 && _held;

        public static void MouseDown(Vector3 position) { mousePosition = position; _down = _held = true; }
        public static void MouseMove(Vector3 position) => mousePosition = position;
        public static void MouseUp(Vector3 position) { mousePosition = position; _up = true; _held = false; }

        internal static void EndFrame() => _down = _up = false;
        internal static void Clear() { _down = _up = _held = false; mousePosition = Vector3.zero; }
    }

    /// <summary>A flat camera: a screen point is the world point at the camera's position plus it.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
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
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
    }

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

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hits = RaycastAll(origin, direction);
            return hits.Length > 0 ? hits[0] : new RaycastHit2D();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) => new RaycastHit2D[0];

        internal static void Step(float deltaTime) { }
    }

    public class LineRenderer : Component, IDescribed
    {
        private Vector3[] _positions = new Vector3[0];
        public float startWidth { get; private set; }
        public float endWidth { get; private set; }
        public int positionCount => _positions.Length;

        public void SetVertexCount(int count) => System.Array.Resize(ref _positions, count);
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
        public Vector3 GetPosition(int index) => _positions[index];
        public string Describe() => "(line of " + positionCount + " points)";
    }
}
