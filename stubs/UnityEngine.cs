// A plain stand-in for the Unity engine, which cannot run here: only what the scripts, scene and tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    // Kept here, not in the script, so that a copy made by Instantiate starts afresh.
    static readonly HashSet<MonoBehaviour> started = new();
    static readonly List<(MonoBehaviour by, IEnumerator run, float at)> routines = new();
    internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Run(float seconds, float deltaTime = 1 / 60f)
    {
        for (int n = (int)System.MathF.Round(seconds / deltaTime); n > 0; n--)
        {
            var waiting = routines.ToList();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            objects.RemoveAll(o => !o);
            var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in scripts.Where(started.Add).ToList())
                if (Call(b, "Start") is IEnumerator run)
                    b.StartCoroutine(run);
            foreach (var b in scripts)
                Call(b, "Update");
            // Invokes are coroutines too; one started or resumed in this frame waits for the next.
            foreach (var r in waiting.Where(r => r.at <= Time.time))
            {
                routines.Remove(r);
                Resume(r.by, r.run);
            }
            foreach (var b in scripts)
                Call(b, "LateUpdate");
        }
    }

    internal static object Call(MonoBehaviour b, string name, params object[] args) =>
        b ? b.GetType().GetMethod(name, All)?.Invoke(b, args) : null;

    internal static void Resume(MonoBehaviour by, IEnumerator run)
    {
        if (by && run.MoveNext())
            routines.Add((by, run, Time.time + (run.Current is WaitForSeconds w ? w.seconds : 0)));
    }
}

public class Object
{
    internal bool destroyed;

    public static implicit operator bool(Object o) => o != null && !o.destroyed;

    /// <summary>
    /// Takes effect at once, flagging the object, its components and all descendants; Unity delays
    /// destruction until after the current frame's update loop.
    /// </summary>
    public static void Destroy(GameObject o)
    {
        o.destroyed = true;
        o.components.ForEach(c => c.destroyed = true);
        foreach (Transform child in o.transform)
            Destroy(child.gameObject);
    }

    /// <summary>
    /// Copies every field by MemberwiseClone, private ones included, where Unity copies only
    /// serialized fields; references into the copied hierarchy are then repointed, and no Awake
    /// runs on the copy as it would in Unity.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copies = new Dictionary<Object, Object>();
        GameObject copy = Copy(original, copies);
        foreach (var c in copies.Values.OfType<Component>())
            foreach (var f in c.GetType().GetFields(Engine.All))
                if (f.FieldType.IsSubclassOf(typeof(Object)) && f.GetValue(c) is Object o && copies.TryGetValue(o, out var to))
                    f.SetValue(c, to);
        copy.transform.position = position;
        return copy;
    }

    static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
    {
        GameObject copy = new() { activeSelf = original.activeSelf };
        copies[original] = copy;
        copy.transform.position = original.transform.position;
        foreach (var c in original.components.Skip(1))
        {
            var to = (Component)c.MemberwiseClone();
            to.gameObject = copy;
            copy.components.Add(to);
            copies[c] = to;
        }
        foreach (Transform child in original.transform)
            Copy(child.gameObject, copies).transform.parent = copy.transform;
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public Transform transform { get; }
    public bool activeSelf { get; internal set; } = true;

    public GameObject()
    {
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new() { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Only stores the flag: Engine.Run still updates the scripts of inactive objects, which Unity
    /// skips.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    // How physics messages such as OnTriggerEnter reach the object's scripts.
    public void SendMessage(string name, object value) =>
        components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, name, value));
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public void Invoke(string name, float delay) => StartCoroutine(Later(name, delay));
    public void StartCoroutine(IEnumerator run) => Engine.Resume(this, run);
    // The engine stops by name only coroutines started by name; the scripts start none that way: this stops nothing.
    public void StopCoroutine(string name) { }

    IEnumerator Later(string name, float delay)
    {
        yield return new WaitForSeconds(delay);
        Engine.Call(this, name);
    }
}

public class Transform : Component, IEnumerable
{
    public Vector3 position;
    readonly List<Transform> children = new();
    Transform p;

    public Transform parent
    {
        get => p;
        set
        {
            p?.children.Remove(this);
            (p = value)?.children.Add(this);
        }
    }

    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
}

public struct Quaternion { public static readonly Quaternion identity; }

public record struct Color(float r, float g, float b, float a = 1);

public static class Time { public static float time, deltaTime; }

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Shader
{
    static readonly Dictionary<string, float> globals = new();
    public static void SetGlobalFloat(string name, float value) => globals[name] = value;
    /// <summary>
    /// Throws for a name never set; Unity returns 0.
    /// </summary>
    public static float GetGlobalFloat(string name) => globals[name];
}

public class Rigidbody : Component { public bool isKinematic; }

public class Collider : Component { public bool isTrigger; }

public class BoxCollider : Collider { }

public record Material { public Color color; }

public class MeshRenderer : Component
{
    Material m = new();
    object owner;

    // The first read gives this renderer its own copy, shared with no copy made by Instantiate.
    public Material material
    {
        get
        {
            if (owner != this)
                (owner, m) = (this, m with { });
            return m;
        }
    }
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;

    // The collision that OnParticleCollision reported, with the collider that was hit.
    public int GetCollisionEvents(GameObject other, List<ParticleCollisionEvent> events)
    {
        events.Clear();
        events.Add(new(other.GetComponent<Collider>()));
        return 1;
    }
}

public record struct ParticleCollisionEvent(Component colliderComponent);

public record WaitForSeconds(float seconds);

public class WaitForEndOfFrame { }

public class ScriptableObject : Object { }

public class Texture2D : Object { }

public class TextAreaAttribute : System.Attribute { }
