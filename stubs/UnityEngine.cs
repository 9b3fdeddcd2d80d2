// Stand-in for the Unity engine (UnityEngine): only the members the scripts and the example host call.
// Engine plays Unity's own part: it builds the scenes a host registers, sends Awake, Start, Update and
// OnDestroy by name, runs coroutines in scaled time and destroys objects at the end of the frame.
// Nothing is drawn; audio, OpenURL and Quit print one line saying what they did.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

#pragma warning disable 660, 661
public class Object
{
    public string name;
    internal bool destroyed;

    // As in Unity, a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    /// <summary>
    /// Casts to GameObject, so destroying a component throws InvalidCastException in this stub,
    /// unlike Unity, which removes only that component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
}

public class GameObject : Object
{
    /// <summary>
    /// Any string is taken as a tag here; Unity throws when the tag is not defined in the project.
    /// </summary>
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    internal bool kept;
    readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    /// <summary>
    /// Only the flag changes in this stub: unlike Unity, no OnEnable or OnDisable is sent and
    /// children keep their own state.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

    public Component AddComponent(Type type)
    {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public void SendMessage(string methodName, object value)
    {
        foreach (var behaviour in GetComponents<MonoBehaviour>()) Engine.Send(behaviour, methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Transform : Component
{
    /// <summary>
    /// A field here, so its parts can be set in place; in Unity position is a property and such an
    /// assignment does not compile.
    /// </summary>
    public Vector3 position;
    readonly List<Transform> children = new List<Transform>();
    public Transform GetChild(int index) => children[index];
    public void SetParent(Transform parent) => parent.children.Add(this);
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(string methodName, object value)
    {
        Engine.Resume(this, (IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, new[] { value }));
    }
}

public static class Engine
{
    internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    // Scene name to the code that builds its objects, as the host registers them.
    public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static readonly List<GameObject> objects = new List<GameObject>();
    // Keys the host pressed: down for the next frame only.
    public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
    public static bool quit;
    internal static readonly List<GameObject> doomed = new List<GameObject>();
    static readonly List<(MonoBehaviour owner, IEnumerator body, float resumeAt)> routines = new();
    internal static string scene = "", nextScene;

    public static void Reset()
    {
        foreach (var go in objects.ToList()) Kill(go);
        scenes.Clear();
        routines.Clear();
        PlayerPrefs.prefs.Clear();
        (Time.timeScale, Time.time, scene, nextScene, quit) = (1, 0, "", null, false);
    }

    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        foreach (var behaviour in objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
        {
            if (!behaviour.started) Begin(behaviour);
            Send(behaviour, "Update");
        }
        foreach (var routine in routines.Where(r => r.owner.destroyed || Time.time >= r.resumeAt).ToList())
        {
            routines.Remove(routine);
            if (!routine.owner.destroyed) Resume(routine.owner, routine.body);
        }
        keys.Clear();
        if (nextScene != null) Load();
        doomed.ForEach(Kill);
        doomed.Clear();
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator body)
    {
        if (body.MoveNext()) routines.Add((owner, body, Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    // Every component of the new scene gets Awake before any gets Start.
    static void Load()
    {
        objects.Where(o => !o.kept).ToList().ForEach(Kill);
        (scene, nextScene) = (nextScene, null);
        int first = objects.Count;
        scenes[scene]();
        var fresh = objects.Skip(first).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
        fresh.ForEach(b => Send(b, "Awake"));
        fresh.Where(b => b.gameObject.activeSelf).ToList().ForEach(Begin);
    }

    static void Begin(MonoBehaviour behaviour)
    {
        behaviour.started = true;
        Send(behaviour, "Start");
    }

    static void Kill(GameObject go)
    {
        if (go.destroyed) return;
        foreach (var behaviour in go.GetComponents<MonoBehaviour>()) Send(behaviour, "OnDestroy");
        foreach (var component in go.GetComponents<Component>()) component.destroyed = true;
        go.destroyed = true;
        objects.Remove(go);
    }

    // A script's exception is printed and the game goes on, as in Unity.
    internal static void Send(MonoBehaviour behaviour, string method, params object[] args)
    {
        try
        {
            behaviour.GetType().GetMethod(method, Any)?.Invoke(behaviour, args);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine("Exception: " + e.InnerException.Message);
        }
    }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 zero => new Vector3(0, 0, 0);
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";

    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
    {
        return new Vector3(Damp(current.x, target.x, ref currentVelocity.x, smoothTime),
            Damp(current.y, target.y, ref currentVelocity.y, smoothTime), Damp(current.z, target.z, ref currentVelocity.z, smoothTime));
    }

    // A critically damped spring over Time.deltaTime, with a polynomial for exp(-omega * dt).
    static float Damp(float current, float target, ref float velocity, float smoothTime)
    {
        float omega = 2f / smoothTime, step = omega * Time.deltaTime;
        float decay = 1f / (1f + step + 0.48f * step * step + 0.235f * step * step * step);
        float change = current - target, pull = (velocity + omega * change) * Time.deltaTime;
        velocity = (velocity - omega * pull) * decay;
        return target + (change + pull) * decay;
    }
}

public static class Mathf
{
    /// <summary>
    /// Math.Clamp throws when min is greater than max, unlike Unity's Mathf.Clamp, which does not
    /// throw.
    /// </summary>
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Time
{
    public static float timeScale = 1, deltaTime, time;
}

public enum KeyCode { Escape }

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    // A per-user folder; tests point it at one of their own.
    public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-saves");
    public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

    public static void Quit()
    {
        Console.WriteLine("Quit");
        Engine.quit = true;
    }
}

// Kept in memory for the run.
public static class PlayerPrefs
{
    internal static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
    public static bool HasKey(string key) => prefs.ContainsKey(key);
    public static string GetString(string key) => prefs.TryGetValue(key, out var value) ? value : "";
    public static void SetString(string key, string value) => prefs[key] = value;
}

public class Sprite : Object { }

public class AudioClip : Object { }

public class Collider2D : Component { }

public class SpriteRenderer : Component { public Sprite sprite; }

public class Rigidbody2D : Component { public float angularVelocity; }

public class AudioSource : Component
{
    public AudioClip clip;
    public bool isPlaying { get; private set; }
    public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{gameObject.name} plays one shot {clip.name}");

    public void Play()
    {
        isPlaying = true;
        Console.WriteLine($"{gameObject.name} plays {clip.name}");
    }

    public void Stop()
    {
        isPlaying = false;
        Console.WriteLine($"{gameObject.name} stops");
    }
}

public class WaitForSeconds
{
    public readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}
