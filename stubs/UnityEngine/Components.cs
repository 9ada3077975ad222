// A stand-in for the Unity engine, which is not rebuilt here: it renders, simulates and plays nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Camera : Component
{
    public static Camera main => FindObjectOfType<Camera>();

    // An orthographic 800 x 600 pixel screen at 60 pixels a world unit, centred on the camera.
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        var c = transform.position;
        return new Vector3(400 + (position.x - c.x) * 60, 300 + (position.y - c.y) * 60, position.z - c.z);
    }
}

public class Collider2D : Component
{
}

public enum ForceMode2D
{
    Impulse
}

// Nothing is moved by physics; an impulse on the mass of 1 adds to the velocity.
public class Rigidbody2D : Component
{
    public Vector2 velocity;

    public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
}

public static class Physics2D
{
    internal static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

    public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
    {
        ignored.Add((collider1, collider2));
        ignored.Add((collider2, collider1));
    }
}

public class AudioClip : Object
{
}

// There is no sound device: what plays is printed on the game's screen.
public class AudioSource : Component
{
    public AudioClip clip;
    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
        PlayOneShot(clip);
    }

    public void Stop() => isPlaying = false;

    public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{gameObject.name} plays {clip.name}");

    public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine(FormattableString.Invariant($"{gameObject.name} plays {clip.name} at volume {volumeScale}"));
}

public class Animator : Component
{
    Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public void SetBool(string name, bool value) => bools[name] = value;

    public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
}
