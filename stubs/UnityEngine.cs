// Stand-in for the Unity engine: only the members that the scripts and the start call.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class HeaderAttribute(string header) : Attribute { }

public class SerializeField : Attribute { }

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 zero => default;
    public static Vector3 one => new(1, 1, 1);
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 down => -up;
    public static Vector3 forward => new(0, 0, 1);
    public float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public float sqrMagnitude => x * x + y * y + z * z;
    public Vector3 normalized => sqrMagnitude > 1e-10f ? this / MathF.Sqrt(sqrMagnitude) : zero;
    public void Normalize() => this = normalized;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);
    public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a - b).sqrMagnitude);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) => Distance(current, target) <= maxDistanceDelta ? target : current + (target - current).normalized * maxDistanceDelta;
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public Vector2 normalized { get { var v = new Vector3(x, y, 0).normalized; return new(v.x, v.y); } }
}

// A rotation keeps only the way it faces
public struct Quaternion
{
    internal Vector3 forward;
    /// <summary>
    /// The upwards argument is ignored and only the facing direction is kept, unlike Unity, which
    /// builds a full rotation that also uses upwards.
    /// </summary>
    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) => new() { forward = forward.normalized };
}

public static class Mathf
{
    public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
    public static float Sin(float f) => MathF.Sin(f);
    public static float Max(float a, float b) => Math.Max(a, b);
}

public static class Time { public static float time, deltaTime; }

public enum KeyCode { Space }

// The axes held and the keys pressed this frame
public static class Input
{
    public static readonly Dictionary<string, float> Axes = new();
    public static readonly HashSet<KeyCode> Pressed = new();
    public static float GetAxisRaw(string axisName) => Axes.GetValueOrDefault(axisName);
    public static bool GetKeyDown(KeyCode key) => Pressed.Contains(key);
}

public static class Engine
{
    public static readonly List<GameObject> Scene = new();
    internal static IEnumerable<T> All<T>() => Scene.SelectMany(g => g.components).OfType<T>();

    // Start on new behaviours, Update on each, then a step of each coroutine
    public static void Frame(float deltaTime)
    {
        Time.time += Time.deltaTime = deltaTime;
        var behaviours = All<MonoBehaviour>().ToList();
        behaviours.FindAll(b => !b.started).ForEach(b => { b.started = true; b.Call("Start"); });
        behaviours.ForEach(b => b.Call("Update"));
        // Each routine steps once a frame whatever it yields, unlike Unity, which honours yields
        // such as WaitForSeconds.
        behaviours.ForEach(b => b.routines.RemoveAll(routine => !routine.MoveNext()));
        Input.Pressed.Clear();
    }
}

public class Object
{
    /// <summary>
    /// Only a GameObject can be passed here, and it leaves the scene at once, unlike Unity, which
    /// also destroys components and removes objects at the end of the frame.
    /// </summary>
    public static void Destroy(Object obj) => Engine.Scene.Remove((GameObject)obj);
    public static T FindObjectOfType<T>() => Engine.All<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public Transform transform { get; }
    public GameObject() { transform = AddComponent<Transform>(); Engine.Scene.Add(this); }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        (component as MonoBehaviour)?.Call("Awake");
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    private Vector3 localPosition;
    public Transform parent;
    public Quaternion rotation = new() { forward = Vector3.forward };
    public Vector3 eulerAngles;
    public Vector3 forward => rotation.forward;
    public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
    /// <summary>
    /// Only eulerAngles changes, so rotation and forward stay as they were, unlike Unity, where
    /// Rotate turns the transform.
    /// </summary>
    public void Rotate(Vector3 eulers) => eulerAngles += eulers;

    // A child follows its parent
    private Vector3 origin => parent?.position ?? Vector3.zero;
    public Vector3 position { get => localPosition + origin; set => localPosition = value - origin; }
}

/// <summary>
/// The first camera found is returned, unlike Unity, which returns the first enabled camera tagged
/// MainCamera.
/// </summary>
public class Camera : Component { public static Camera main => FindObjectOfType<Camera>(); }

public class MonoBehaviour : Component
{
    internal bool started;
    internal readonly List<IEnumerator> routines = new();
    /// <summary>
    /// Only non-public methods are found, unlike Unity, which also sends these messages to public
    /// ones.
    /// </summary>
    internal void Call(string name, params object[] args) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);

    // To the first yield now, then a step a frame
    public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) routines.Add(routine); }
}

// A box centred on its transform
public class Collider : Component
{
    public Vector3 size;
    public bool isTrigger;
    internal bool Overlaps(Vector3 center, Vector3 halfExtents) => Enumerable.Range(0, 3).All(i => Math.Abs(transform.position[i] - center[i]) < size[i] / 2 + halfExtents[i]);
}

public class BoxCollider : Collider { }

public class CharacterController : Collider
{
    private readonly HashSet<Collider> triggers = new();

    public void Move(Vector3 motion)
    {
        transform.position += motion;
        foreach (var other in Engine.All<Collider>().Where(c => c.gameObject != gameObject).ToList())
        {
            if (!other.Overlaps(transform.position, size / 2))
                triggers.Remove(other);
            // Enter a trigger once until it is left
            else if (other.isTrigger && triggers.Add(other))
                other.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call("OnTriggerEnter", this));
            else if (!other.isTrigger)
            {
                // Push out of a solid along the axis of least overlap
                Vector3 offset = transform.position - other.transform.position;
                var pushes = new[] { new Vector3(1, 0, 0), Vector3.up, Vector3.forward }.Select((axis, i) => axis * ((size[i] + other.size[i]) / 2 - Math.Abs(offset[i])) * (offset[i] < 0 ? -1 : 1));
                transform.position += pushes.MinBy(push => push.sqrMagnitude);
            }
        }
    }
}

public struct RaycastHit { public Transform transform; }

public static class Physics
{
    public static Vector3 gravity = new(0, -9.81f, 0);
    public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) => Engine.All<Collider>().Where(c => c.Overlaps(center, halfExtents)).ToArray();

    // The nearest box that the ray enters, past any that holds the origin
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default;
        foreach (var box in Engine.All<Collider>().Where(c => !c.Overlaps(origin, Vector3.zero)))
        {
            float enter = 0, exit = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float near = (box.transform.position[i] - box.size[i] / 2 - origin[i]) / direction[i];
                float far = (box.transform.position[i] + box.size[i] / 2 - origin[i]) / direction[i];
                (enter, exit) = (Math.Max(enter, Math.Min(near, far)), Math.Min(exit, Math.Max(near, far)));
            }
            if (enter <= exit)
                (maxDistance, hitInfo.transform) = (enter, box.transform);
        }
        return hitInfo.transform != null;
    }
}
