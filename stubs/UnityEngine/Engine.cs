// A stand-in for the Unity engine, which is not rebuilt here: time, input, the log, scenes and the frame runner.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Time
{
    public static float deltaTime, time;
}

public static class Input
{
    public static Vector3 mousePosition;
    // The buttons that the host pressed or released for the next frame.
    public static HashSet<string> pressed = new HashSet<string>(), released = new HashSet<string>();

    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
    public static bool GetButtonUp(string buttonName) => released.Contains(buttonName);
}

// The engine's log goes to standard error; standard output is the game's screen.
public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
}

public static class Application
{
    public static string loadedLevelName;
}

public static class Engine
{
    static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();
    static float fixedTime;

    // Runs one frame in Unity's order.
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var fresh = GameObject.Components<MonoBehaviour>().Where(started.Add).ToList();
        Send(fresh, "Awake");
        Send(fresh, "Start");
        // Physics steps of 0.02 s: a frame holds none, one or several.
        for (fixedTime += deltaTime; fixedTime >= 0.02f; fixedTime -= 0.02f)
        {
            Send(GameObject.Components<MonoBehaviour>().Where(started.Contains), "FixedUpdate");
            Contacts();
        }
        Send(GameObject.Components<MonoBehaviour>().Where(started.Contains), "Update");
        GameObject.scene.Where(g => g.destroyTime <= Time.time).ToList().ForEach(Remove);
        Input.pressed.Clear();
        Input.released.Clear();
    }

    internal static void Remove(GameObject gameObject)
    {
        gameObject.destroyed = true;
        GameObject.scene.Remove(gameObject);
    }

    // Messages are found by name, as the scripts declare them private; what has left the scene gets none.
    static void Send(IEnumerable<Component> components, string message, params object[] args)
    {
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && !behaviour.gameObject.destroyed)
                method.Invoke(behaviour, args);
        }
    }

    // Two colliders touch while less than 1 world unit apart; when a pair stops, each side still in the scene hears of it.
    static void Contacts()
    {
        var colliders = GameObject.Components<Collider2D>();
        var now = (from a in colliders
                   from b in colliders.Skip(colliders.IndexOf(a) + 1)
                   let p = a.transform.position
                   let q = b.transform.position
                   where (p.x - q.x) * (p.x - q.x) + (p.y - q.y) * (p.y - q.y) < 1 && !Physics2D.ignored.Contains((a, b))
                   select (a, b)).ToList();
        foreach (var (a, b) in touching.Except(now))
        {
            Send(a.gameObject.components, "OnTriggerExit2D", b);
            Send(b.gameObject.components, "OnTriggerExit2D", a);
        }
        touching = now;
        foreach (var (a, b) in now)
        {
            Send(a.gameObject.components, "OnTriggerStay2D", b);
            Send(b.gameObject.components, "OnTriggerStay2D", a);
        }
    }
}
