// Stand-in for the Unity engine: frame loop, time, input, random numbers, log, prefs, quitting.
// No device is read: the host presses keys and calls Engine.Step each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    const float fixedDeltaTime = 0.02f;
    public static readonly List<GameObject> objects = new();
    static readonly HashSet<MonoBehaviour> started = new();
    static readonly Dictionary<GameObject, double> due = new();
    static readonly Dictionary<IEnumerator, (MonoBehaviour owner, double resumeAt)> routines = new();
    static HashSet<(Collider, Collider)> touching = new();
    static double now;
    static float fixedTime;
    internal static int pendingScene = -1;

    public static void Step(float frameTime)
    {
        foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(started.Add))
        {
            Send(behaviour, "Start");
        }
        Time.deltaTime = frameTime * Time.timeScale;
        now += Time.deltaTime;
        for (fixedTime += Time.deltaTime; fixedTime > fixedDeltaTime - 1e-5f; fixedTime -= fixedDeltaTime)
        {
            SendAll("FixedUpdate");
            Physics();
        }
        SendAll("Update");
        foreach (var (body, (owner, resumeAt)) in routines.ToList())
        {
            if (now > resumeAt - 1e-4)
            {
                Resume(owner, body);
            }
        }
        foreach (var target in due.Keys.Where(d => now > due[d] - 1e-4).ToList())
        {
            due.Remove(target);
            target.transform.parent = null;
            Drop(target);
        }
        if (pendingScene >= 0)
        {
            Load(pendingScene);
        }
        Input.EndFrame();
    }

    public static void Load(int scene)
    {
        pendingScene = -1;
        objects.Clear();
        SceneManager.scenes[scene]();
    }

    static void SendAll(string message)
    {
        foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(started.Contains))
        {
            if (behaviour.gameObject.activeInHierarchy)
            {
                Send(behaviour, message);
            }
        }
    }

    // Finds the message by name, private or public; an exception in it is logged, as in Unity.
    static void Send(MonoBehaviour behaviour, string message, params object[] args)
    {
        try
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.Log(e.InnerException);
        }
    }

    // Moves the bodies, then tells both sides of each pair of colliders that first overlap.
    static void Physics()
    {
        foreach (var body in Object.FindObjectsOfType<Rigidbody>())
        {
            body.transform.position += body.velocity * fixedDeltaTime;
        }
        var colliders = Object.FindObjectsOfType<Collider>();
        var touchingNow = colliders.SelectMany(a => colliders.Where(b => b.gameObject != a.gameObject && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius).Select(b => (a, b))).ToHashSet();
        foreach (var (a, b) in touchingNow.Except(touching))
        {
            var trigger = a.isTrigger || b.isTrigger;
            foreach (var behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision { collider = b, gameObject = b.gameObject });
            }
        }
        touching = touchingNow;
    }

    // Runs the coroutine of an object in play to its next yield.
    internal static void Resume(MonoBehaviour owner, IEnumerator body)
    {
        routines.Remove(body);
        if (objects.Contains(owner.gameObject) && body.MoveNext())
        {
            routines[body] = (owner, now + ((body.Current as WaitForSeconds)?.seconds ?? 0));
        }
    }

    // A later call keeps the earlier time.
    internal static void Destroy(GameObject target, float delay)
    {
        if (!due.TryGetValue(target, out var at) || now + delay < at)
        {
            due[target] = now + delay;
        }
    }

    static void Drop(GameObject gameObject)
    {
        objects.Remove(gameObject);
        gameObject.transform.children.ForEach(c => Drop(c.gameObject));
    }
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float timeScale = 1;
}

public enum KeyCode
{
    W, A, S, D, R, Escape, Mouse0
}

// A key or button is held from Press to Release; each edge shows for one frame.
public static class Input
{
    public static Vector3 mousePosition;
    static readonly HashSet<KeyCode> held = new(), down = new(), up = new();

    public static void Press(KeyCode key)
    {
        if (held.Add(key))
        {
            down.Add(key);
        }
    }

    public static void Release(KeyCode key)
    {
        if (held.Remove(key))
        {
            up.Add(key);
        }
    }

    public static void ResetInputAxes()
    {
        held.Clear();
        EndFrame();
    }

    internal static void EndFrame()
    {
        down.Clear();
        up.Clear();
    }

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);

    public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);

    public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);

    public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? Axis(KeyCode.D, KeyCode.A) : Axis(KeyCode.W, KeyCode.S);

    /// <summary>
    /// Returns the raw -1, 0 or 1 at once, unlike Unity, whose GetAxis smooths keyboard input
    /// toward that value over several frames.
    /// </summary>
    public static float GetAxis(string axisName) => GetAxisRaw(axisName);

    static float Axis(KeyCode positive, KeyCode negative) => (held.Contains(positive) ? 1 : 0) - (held.Contains(negative) ? 1 : 0);
}

public static class Random
{
    static readonly System.Random random = new();

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    /// <summary>
    /// Draws nothing, unlike Unity, which shows the line in the Scene view.
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end, Color color)
    {
    }
}

// Each key is kept in a file KEY.pref beside the program.
public static class PlayerPrefs
{
    static string Path(string key) => System.IO.Path.Combine(AppContext.BaseDirectory, key + ".pref");

    public static int GetInt(string key, int defaultValue = 0) => File.Exists(Path(key)) ? int.Parse(File.ReadAllText(Path(key))) : defaultValue;

    public static void SetInt(string key, int value) => File.WriteAllText(Path(key), value.ToString());
}

public static class Application
{
    public static event Action quitting;

    /// <summary>
    /// Only raises quitting, unlike Unity, where Quit also shuts the player down; the host ends its
    /// own loop on that event.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute
{
}
