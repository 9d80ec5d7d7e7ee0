// A plain stand-in for the Unity engine, which is not rebuilt here: the player loop, scenes,
// coroutines, time, input, resources and saved settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// The one entry for the host program and the tests: scenes, copy sources, a fresh start and
/// frames.
/// </summary>
public static class Host
{
    internal static readonly List<GameObject> objects = new();
    private static readonly Dictionary<object, Action> scenes = new();
    private static readonly List<Coroutine> coroutines = new();
    private static readonly List<(GameObject target, double time)> destroys = new();
    internal static object nextScene;
    internal static bool building;
    internal static double time, realtime;
    internal static int frame;

    public static void Scene(int index, string name, Action build)
    {
        scenes[index] = build;
        scenes[name] = build;
    }

    /// <summary>
    /// Registers an object that Resources.Load hands out; it is kept out of every scene.
    /// </summary>
    public static void Source(string path, GameObject source)
    {
        objects.Remove(source);
        source.asset = true;
        Resources.sources[path] = source;
    }

    /// <summary>
    /// Destroys everything, kept objects too, and loads scene 0.
    /// </summary>
    public static void Start()
    {
        foreach (GameObject go in objects.ToArray()) DestroyNow(go);
        coroutines.Clear();
        destroys.Clear();
        Physics.touching.Clear();
        nextScene = null;
        Time.timeScale = 1;
        Load(0);
    }

    /// <summary>
    /// Runs one frame: Start, physics, Update, coroutines, destroys, then a scene load.
    /// </summary>
    public static void Frame(float seconds, params Touch[] touches)
    {
        frame++;
        Input.touches = touches;
        Time.deltaTime = seconds * Time.timeScale;
        time += Time.deltaTime;
        realtime += seconds;
        List<MonoBehaviour> scripts = Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour script in scripts.Where(s => !s.started))
        {
            if (!script.gameObject.activeInHierarchy) continue;
            script.started = true;
            script.Send("Start");
        }
        Physics.Step(Time.deltaTime);
        foreach (MonoBehaviour script in scripts)
        {
            if (script.started && script.gameObject.activeInHierarchy) script.Send("Update");
        }
        foreach (Coroutine routine in coroutines.ToArray())
        {
            if (!routine.owner || !routine.owner.gameObject.activeInHierarchy || routine.Ready() && !routine.Step()) coroutines.Remove(routine);
        }
        foreach (var destroy in destroys.ToArray())
        {
            if (destroy.time > time) continue;
            destroys.Remove(destroy);
            DestroyNow(destroy.target);
        }
        if (nextScene != null)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.kept && go.transform.parent == null) DestroyNow(go);
            }
            object scene = nextScene;
            nextScene = null;
            Load(scene);
        }
        Input.touches = new Touch[0];
    }

    private static void Load(object scene)
    {
        int first = objects.Count;
        building = true;
        scenes[scene]();
        building = false;
        foreach (GameObject go in objects.Skip(first).ToArray())
        {
            if (go.activeInHierarchy) Wake(go);
        }
    }

    internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy);

    private static void Wake(GameObject go)
    {
        foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
        {
            if (!script.awoken)
            {
                script.awoken = true;
                script.Send("Awake");
            }
            script.Send("OnEnable");
        }
    }

    /// <summary>
    /// Sends Awake and OnEnable, or OnDisable, to the object and its active children.
    /// </summary>
    internal static void Enable(GameObject go, bool on)
    {
        if (on)
        {
            Wake(go);
        }
        else
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (script.awoken) script.Send("OnDisable");
            }
        }
        foreach (Transform child in go.transform.children.ToArray())
        {
            if (child.gameObject.activeSelf) Enable(child.gameObject, on);
        }
    }

    internal static void Destroy(GameObject target, float delay) { destroys.Add((target, time + delay)); }

    private static void DestroyNow(GameObject go)
    {
        if (go.destroyed) return;
        if (go.activeInHierarchy) Enable(go, false);
        Forget(go);
        go.transform.parent?.children.Remove(go.transform);
    }

    private static void Forget(GameObject go)
    {
        go.destroyed = true;
        objects.Remove(go);
        foreach (Transform child in go.transform.children) Forget(child.gameObject);
    }

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
        Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
        if (coroutine.Step()) coroutines.Add(coroutine);
        return coroutine;
    }
}

public class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    private bool real;
    private double until;
    private int frame;

    internal bool Ready() => Host.frame > frame && (real ? Host.realtime : Host.time) >= until;

    /// <summary>
    /// Runs to the next yield and notes what it waits for; false when the routine has ended.
    /// </summary>
    internal bool Step()
    {
        if (!routine.MoveNext()) return false;
        frame = Host.frame;
        real = routine.Current is WaitForSecondsRealtime;
        until = routine.Current is WaitForSeconds wait ? Host.time + wait.seconds
            : routine.Current is WaitForSecondsRealtime realWait ? Host.realtime + realWait.seconds : 0;
        return true;
    }
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class WaitForSecondsRealtime
{
    internal readonly float seconds;
    public WaitForSecondsRealtime(float time) { seconds = time; }
}

public static class Time
{
    /// <summary>
    /// The frame's seconds times timeScale.
    /// </summary>
    public static float deltaTime { get; internal set; }
    public static float timeScale = 1;
}

public struct Touch
{
    public Vector2 position;
    public int tapCount;
}

public static class Input
{
    public static Touch[] touches { get; internal set; } = new Touch[0];
}

public static class Screen
{
    public static int width { get; private set; } = 1920;
    public static int height { get; private set; } = 1080;

    public static void SetResolution(int width, int height, bool fullscreen)
    {
        Screen.width = width;
        Screen.height = height;
    }
}

public static class Resources
{
    internal static readonly Dictionary<string, GameObject> sources = new();

    /// <summary>
    /// The registered copy source, as the GameObject or as its component T.
    /// </summary>
    public static T Load<T>(string path) where T : Object =>
        !sources.TryGetValue(path, out GameObject source) ? null : source as T ?? source.GetComponent<T>();
}

/// <summary>
/// Kept in PlayerPrefs.txt in the working folder, one "key=value" a line.
/// </summary>
public static class PlayerPrefs
{
    private const string file = "PlayerPrefs.txt";
    private static Dictionary<string, string> values;

    private static Dictionary<string, string> Values => values ??= File.Exists(file)
        ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
        : new Dictionary<string, string>();

    public static int GetInt(string key) => Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
    public static float GetFloat(string key) => Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
    public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
    public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

    public static void DeleteAll()
    {
        Values.Clear();
        Save();
    }

    private static void Set(string key, string value)
    {
        Values[key] = value;
        Save();
    }

    private static void Save()
    {
        File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
    }
}

public static class Debug
{
    public static void Log(object message) { Console.WriteLine(message); }
}

public static class Application
{
    public static event Action quitting;

    /// <summary>
    /// Prints a line and tells the host, which stops.
    /// </summary>
    public static void Quit()
    {
        Debug.Log("Application.Quit");
        quitting?.Invoke();
    }
}

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max) { }
}

/// <summary>
/// A blank placeholder; no sound is played.
/// </summary>
public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;
    public float volume = 1;
    public bool isPlaying { get; private set; }

    public void Play() { isPlaying = true; }
}

/// <summary>
/// A plain stand-in for the Android bridge and the ad SDK behind it: no ad, no network.
/// </summary>
public class AndroidJavaObject : IDisposable
{
    protected readonly string className;

    public AndroidJavaObject(string className) { this.className = className; }

    public void Dispose() { }

    public override string ToString() => className;
}

public class AndroidJavaClass : AndroidJavaObject
{
    public AndroidJavaClass(string className) : base(className) { }

    public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(className + "." + fieldName);

    /// <summary>
    /// Prints the class, the method and the arguments.
    /// </summary>
    public void CallStatic(string methodName, params object[] args)
    {
        Debug.Log("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
    }
}

