// Stand-in for the Unity engine: only what the game's scripts call, and a frame loop doing the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Only checks for null; Unity also reports destroyed objects as false.
    /// </summary>
    public static implicit operator bool(Object o) => o != null;
    public static T FindObjectOfType<T>() where T : Object => Engine.All<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool awake;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject()
    {
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
    public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

    /// <summary>
    /// Children are unaffected here, and the engine checks only activeSelf; in Unity, deactivating
    /// a parent also deactivates its children.
    /// </summary>
    public void SetActive(bool value)
    {
        if (value == activeSelf) return;
        activeSelf = value;
        if (awake) Send(value ? "OnEnable" : "OnDisable");
    }

    /// <summary>
    /// Only non-public methods are found here; Unity calls message methods whatever their access.
    /// </summary>
    internal void Send(string message, params object[] args)
    {
        foreach (var component in components.ToList())
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, args);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    public bool TryGetComponent<T>(out T component) where T : class => (component = GetComponent<T>()) != null;
}

public class Transform : Component
{
    private Vector3 localPosition;
    public Transform parent;
    public Quaternion rotation = new(System.Numerics.Quaternion.Identity);
    public Vector3 position
    {
        get => parent ? parent.position + localPosition : localPosition;
        set => localPosition = parent ? value - parent.position : value;
    }
    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public Vector3 right => rotation * new Vector3(1, 0, 0);
}

public class MonoBehaviour : Component { public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine); }
public record WaitForSeconds(float seconds);
/// <summary>
/// Takes the first active Camera; Unity picks the camera tagged MainCamera.
/// </summary>
public class Camera : Component { public static Camera main => FindObjectOfType<Camera>(); }
public class Rigidbody : Component { public Vector3 velocity; }
public class Collider : Component { public bool isTrigger; public float radius = 1; }
public struct LayerMask { }

public record struct Vector2(float x, float y)
{
    public static Vector2 zero => default;
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => default;
    public float sqrMagnitude => x * x + y * y + z * z;
    public Vector3 normalized => sqrMagnitude > 0 ? this * (1 / MathF.Sqrt(sqrMagnitude)) : zero;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public record struct Quaternion(System.Numerics.Quaternion value)
{
    public static Quaternion LookRotation(Vector3 forward) => new(System.Numerics.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(forward.x, forward.z), 0, 0));
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new(System.Numerics.Quaternion.Lerp(a.value, b.value, Math.Clamp(t, 0, 1)));
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var r = System.Numerics.Vector3.Transform(new(v.x, v.y, v.z), q.value);
        return new(r.X, r.Y, r.Z);
    }
}

public static class Mathf { public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1); }
public static class Time { public static float deltaTime, time; }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public class SerializeField : Attribute;
public class SelectionBase : Attribute;
public class HeaderAttribute(string header) : Attribute;
public class RangeAttribute(float min, float max) : Attribute;
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent(Type type) : Attribute;

public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    private static readonly List<(IEnumerator routine, float at)> routines = new();
    private static HashSet<(Collider, Collider)> touching = new();

    internal static List<T> All<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    public static void Reset()
    {
        objects.Clear();
        routines.Clear();
        Input.axes.Clear();
        InputSystem.InputAction.enabled.Clear();
        Time.time = 0;
    }

    public static void Step()
    {
        // deltaTime is fixed and FixedUpdate runs once per frame; in Unity deltaTime varies and
        // FixedUpdate keeps its own rate.
        Time.time += Time.deltaTime = 0.02f;
        var fresh = objects.Where(o => o.activeSelf && !o.awake).ToList();
        foreach (var o in fresh)
        {
            o.awake = true;
            o.Send("Awake");
            o.Send("OnEnable");
        }
        fresh.ForEach(o => o.Send("Start"));
        Broadcast("FixedUpdate");
        All<Rigidbody>().ForEach(r => r.transform.position += r.velocity * Time.deltaTime);
        var colliders = All<Collider>();
        var now = (from a in colliders from b in colliders
                   where a != b && (a.isTrigger || b.isTrigger) && (a.transform.position - b.transform.position).sqrMagnitude < MathF.Pow(a.radius + b.radius, 2)
                   select (a, b)).ToHashSet();
        // Only OnTriggerEnter is sent, based on sphere overlap; Unity also sends OnTriggerStay and
        // OnTriggerExit.
        foreach (var (a, b) in now.Except(touching)) a.gameObject.Send("OnTriggerEnter", b);
        touching = now;
        Broadcast("Update");
        foreach (var due in routines.Where(r => r.at <= Time.time).ToList())
        {
            routines.Remove(due);
            Resume(due.routine);
        }
    }

    private static void Broadcast(string message) => objects.Where(o => o.activeSelf).ToList().ForEach(o => o.Send(message));
}
