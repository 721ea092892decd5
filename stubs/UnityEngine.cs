// A plain stand-in for the Unity engine: only the members that src/Scripts call, and the few that
// example/ needs to build and drive the scene. No physics, rendering or editor is rebuilt.
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { W, E, Escape, A, D, Mouse0 }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => default;
    }

    public record struct Vector3(float x, float y, float z);

    // Holds the turn about z, the only one the scripts make.
    public record struct Quaternion(float z)
    {
        public static Quaternion identity => default;
        /// <summary>
        /// Returns z as stored, so it can be negative or past 360; Unity's eulerAngles returns
        /// angles between 0 and 360.
        /// </summary>
        public Vector3 eulerAngles => new(0, 0, z);
    }

    public record struct Color(float r, float g, float b);

    public static class Time
    {
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Input
    {
        // Set by the start: the keys that are down this frame.
        public static readonly HashSet<KeyCode> down = new();

        /// <summary>
        /// Ignores the axis name and jumps straight to -1, 0 or 1 from A and D; Unity reads the
        /// named axis and smooths key input.
        /// </summary>
        public static float GetAxis(string axisName) => (down.Contains(KeyCode.D) ? 1 : 0) - (down.Contains(KeyCode.A) ? 1 : 0);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public class GameObject
    {
        static readonly List<GameObject> all = new();
        readonly List<Component> components = new();
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        // Newest first, so that a scene built again is the one found.
        public static GameObject Find(string name) => all.FindLast(o => o.activeSelf && o.name == name);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value = null)
        {
            // A method that no component has is skipped silently here, whereas Unity by default
            // logs an error.
            foreach (var component in components)
                component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    ?.Invoke(component, value == null ? null : new[] { value });
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        readonly List<Transform> children = new();
        public Vector3 position;
        public Quaternion rotation;

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = new Quaternion(rotation.z + zAngle);
        public void SetParent(Transform parent) => parent.children.Add(this);
        public Transform GetChild(int index) => children[index];
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class SpriteRenderer : Component
    {
        public Color color;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}
