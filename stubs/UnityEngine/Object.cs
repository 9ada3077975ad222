// A stand-in for the Unity engine, which is not rebuilt here: objects, components and the scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    // False for null and for what has left the scene.
    public static implicit operator bool(Object o) => o != null && !o.destroyed;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // Unlike Unity, whose clone keeps the original's active state and children, this clone
        // always starts active and gets no children, so clones of the inactive bullet template are
        // active here.
        var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        foreach (var component in original.components.Skip(1))
            clone.components.Add(component.CopyTo(clone));
        return clone;
    }

    public static void Destroy(GameObject obj, float t) => obj.destroyTime = Time.time + t;

    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

    public static T FindObjectOfType<T>() where T : Component => GameObject.Components<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public static List<GameObject> scene = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    internal float destroyTime = float.MaxValue;
    internal bool kept;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    // The T components on active objects in the scene.
    internal static List<T> Components<T>() => scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToList();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();

    internal Component CopyTo(GameObject owner)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class MonoBehaviour : Component
{
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent;
}

public struct Quaternion
{
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public void Normalize()
    {
        var length = (float)System.Math.Sqrt(x * x + y * y);
        // Unity sets a vector shorter than a tiny epsilon to zero; here any length above 0 is
        // normalized.
        this = length > 0 ? new Vector2(x / length, y / length) : this;
    }

    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public override string ToString() => $"({x:0.##}, {y:0.##})";
}
