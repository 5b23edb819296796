// Stand-in for the Unity engine: the members that src/ and example/ call, and Engine, its frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute;

public record struct Vector2(float x, float y)
{
    public static Vector2 up => new(0, 1);
    public static Vector2 down => new(0, -1);
    public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
}

public record struct Vector3(float x, float y, float z = 0)
{
    public static Vector3 left => new(-1, 0);
    /// <summary>
    /// These operators drop z, which Unity's Vector3 adds and scales.
    /// </summary>
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y);
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f);
    public override string ToString() => $"({x:0.##}, {y:0.##})";
}

public struct Quaternion;

public record struct Bounds(Vector3 center);

public record struct LayerMask(int value)
{
    public static implicit operator int(LayerMask mask) => mask.value;
}

public record struct RaycastHit2D(Collider2D collider)
{
    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public class Object
{
    internal bool destroyed;
    public virtual string name { get; set; }

    /// <summary>
    /// Only marks the object: a destroyed component stays in its GameObject's list, where Unity
    /// removes it.
    /// </summary>
    public static void Destroy(Object obj) => obj.destroyed = true;

    /// <summary>
    /// A Component argument throws here, while Unity uses its GameObject.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

    /// <summary>
    /// The rotation is ignored, and the copy is rebuilt by running build instead of being cloned
    /// from the original's state as in Unity.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var obj = new GameObject(original.name);
        original.build(obj);
        obj.transform.position = position;
        return obj;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = [];
    internal Action<GameObject> build;
    internal bool kept, active = true;
    public string tag = "Untagged";
    public int layer;
    public readonly Transform transform;

    // A prefab holds the code that builds it, and stays out of the scene.
    public GameObject(string name, Action<GameObject> build = null)
    {
        (this.name, this.build, transform) = (name, build, AddComponent<Transform>());
        if (build == null)
            Engine.Objects.Add(this);
    }

    internal bool alive => !destroyed && (transform.parent?.gameObject.alive ?? true);
    public bool activeInHierarchy => active && (transform.parent?.gameObject.activeInHierarchy ?? true);

    public void SetActive(bool value) => active = value;

    public bool CompareTag(string tag) => this.tag == tag;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Awake waits for the next Step, where Unity calls it inside AddComponent for an active
    /// object.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.Find(g => g.tag == tag && g.alive && g.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public override string name => gameObject.name;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal int stage;

    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
}

public class Transform : Component
{
    private Vector3 local;
    public Vector3 localScale = new(1, 1);
    public Quaternion rotation;
    public Transform parent;
    /// <summary>
    /// Fixed to the world x axis; Unity's right follows the rotation.
    /// </summary>
    public Vector3 right => new(1, 0);

    public Vector3 position
    {
        get => parent == null ? local : parent.position + local;
        set => local = parent == null ? value : value + parent.position * -1;
    }

    public void SetParent(Transform newParent) => (parent, position) = (newParent, position);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
}

public class Collider2D : Behaviour
{
    public Vector2 size = new(1, 1);
    public bool isTrigger;
    public Bounds bounds => new(transform.position);
}

public class CircleCollider2D : Collider2D;

public record Collision2D(GameObject gameObject);

public class SpriteRenderer : Component;

public class Animator : Component
{
    public readonly List<string> triggers = [];

    /// <summary>
    /// Triggers pile up in the list, where Unity consumes them.
    /// </summary>
    public void SetTrigger(string name) => triggers.Add(name);
}

public static class Physics2D
{
    /// <summary>
    /// Checks one box covering the whole sweep and returns the first listed collider on the mask,
    /// not the nearest hit as Unity does.
    /// </summary>
    public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask) =>
        new(Engine.All<Collider2D>().FirstOrDefault(c => (layerMask >> c.gameObject.layer & 1) == 1
            && Engine.Overlap(c, (Vector3)origin + (Vector3)direction * (distance / 2), new Vector2(2 * radius + distance, 2 * radius + distance))));
}

public enum KeyCode { Space, W, S, A, D, Escape }

public static class Input
{
    internal static KeyCode[] held = [];
    internal static bool pressed;

    public static bool GetKeyDown(KeyCode key) => pressed && held.Contains(key);

    /// <summary>
    /// The axis name is ignored, so every axis reads A and D.
    /// </summary>
    public static float GetAxisRaw(string axisName) => (held.Contains(KeyCode.D) ? 1 : 0) - (held.Contains(KeyCode.A) ? 1 : 0);
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 s, where Unity's varies from frame to frame.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public static class Random
{
    public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
}

public static class Engine
{
    public static readonly List<(string name, Action build)> Scenes = [];
    public static readonly List<GameObject> Objects = [];
    internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = [];
    internal static int scene, pending = -1;
    internal static float time;
    private static HashSet<(Collider2D, Collider2D)> contacts = [];
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    // Sets serialized fields by name, as a scene does.
    public static T Set<T>(T target, params object[] namesAndValues)
    {
        for (int i = 0; i < namesAndValues.Length; i += 2)
            Field(target.GetType(), (string)namesAndValues[i]).SetValue(target, namesAndValues[i + 1]);
        return target;
    }

    private static FieldInfo Field(Type type, string name) => type.GetField(name, Members) ?? Field(type.BaseType, name);

    internal static List<T> All<T>() => Objects.Where(g => g.alive && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

    // One frame in Unity's order; destroyed objects leave.
    public static void Step(KeyCode[] keys, bool pressed)
    {
        (Input.held, Input.pressed) = (keys, pressed);
        if (pending >= 0)
        {
            (scene, pending) = (pending, -1);
            Objects.ForEach(g => g.destroyed |= g.transform.parent == null && !g.kept);
            Scenes[scene].build();
        }
        foreach (var (message, stage) in new[] { ("Awake", 0), ("Start", 1), ("Update", 2), ("FixedUpdate", 2) })
        {
            foreach (var b in All<MonoBehaviour>().Where(b => b.stage == stage && (stage == 0 || b.enabled)))
            {
                b.stage = Math.Min(stage + 1, 2);
                Send(b, message);
            }
        }
        Physics();
        time += Time.deltaTime;
        foreach (var due in invokes.Where(i => i.due <= time).ToList())
        {
            invokes.Remove(due);
            Send(due.target, due.method);
        }
        Objects.RemoveAll(g => !g.alive);
    }

    private static void Send(MonoBehaviour target, string message, params object[] args)
    {
        if (!target.destroyed && target.gameObject.alive)
            target.GetType().GetMethod(message, Members)?.Invoke(target, args);
    }

    internal static bool Overlap(Collider2D c, Vector2 center, Vector2 size) =>
        Math.Abs(c.transform.position.x - center.x) * 2 <= c.size.x + size.x && Math.Abs(c.transform.position.y - center.y) * 2 <= c.size.y + size.y;

    // A body above a static solid rests on it; then new contacts.
    private static void Physics()
    {
        var colliders = All<Collider2D>().Where(c => c.enabled).ToList();
        foreach (var body in All<Rigidbody2D>())
        {
            var (t, c) = (body.transform, body.GetComponent<Collider2D>());
            body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
            t.position += body.velocity * Time.deltaTime;
            foreach (var s in colliders.Where(s => !c.isTrigger && !s.isTrigger && s.GetComponent<Rigidbody2D>() == null && Overlap(s, t.position, c.size)))
            {
                float top = s.transform.position.y + s.size.y / 2;
                if (t.position.y > top)
                    (t.position, body.velocity.y) = (new Vector3(t.position.x, top + c.size.y / 2), 0);
            }
        }
        var now = new HashSet<(Collider2D, Collider2D)>();
        foreach (var (a, b) in colliders.SelectMany(a => colliders.Select(b => (a, b))))
        {
            bool touch = a != b && (a.GetComponent<Rigidbody2D>() ?? b.GetComponent<Rigidbody2D>()) != null && Overlap(a, b.transform.position, b.size);
            bool trigger = a.isTrigger || b.isTrigger;
            if (touch && now.Add((a, b)) && !contacts.Contains((a, b)))
                foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList())
                    Send(m, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D(b.gameObject));
        }
        contacts = now;
    }
}
