// Stand-in for the Unity engine: only the members the scripts call, plus the frame loop and input the host needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public override string ToString() => $"({x}, {y}, {z})";
}

public struct Quaternion
{
    public static Quaternion identity;
}

// Every ray here looks straight down from its origin
public struct Ray
{
    public Vector3 origin;
}

public struct RaycastHit
{
    public Vector3 point;
    public Collider collider;
}

public static class Mathf
{
    public const float Infinity = float.PositiveInfinity;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Time
{
    public static float time { get; internal set; }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Input
{
    public static Vector3 mousePosition;
    internal static bool held, down, up;

    /// <summary>
    /// Only the left button, 0, ever reads as pressed here; Unity also reports the right and middle
    /// buttons.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => button == 0 && down;
    public static bool GetMouseButtonUp(int button) => button == 0 && up;
    public static bool GetMouseButton(int button) => button == 0 && held;

    // Host: press or release the left button; down and up stay true until the frame ends
    public static void SetMouseButton(bool pressed)
    {
        if (pressed != held)
        {
            held = down = pressed;
            up = !pressed;
        }
    }
}

// Host: the scene and the frame loop
public static class Engine
{
    /// <summary>
    /// Each frame advances the clock by exactly this step, whereas Unity's frame time varies with
    /// the frame rate.
    /// </summary>
    public const float step = 1f / 64;
    public static List<GameObject> scene = new List<GameObject>();
    internal static List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();

    public static void Reset()
    {
        scene.Clear();
        routines.Clear();
        Time.time = 0;
        Input.held = Input.down = Input.up = false;
    }

    public static void Frame()
    {
        Time.time += step;
        foreach (GameObject g in scene.ToArray())
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
                b.Send("Update");
            }
        }
        foreach (var r in routines.ToArray())
        {
            if (Time.time >= r.at)
            {
                routines.Remove(r);
                Run(r.routine);
            }
        }
        Input.down = Input.up = false;
    }

    // Runs a coroutine to its next yield
    internal static void Run(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }
}

public class Object
{
    /// <summary>
    /// The rotation is ignored and child objects are not copied, unlike Unity, which clones the
    /// whole hierarchy with the given rotation.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject { name = original.name + "(Clone)", tag = original.tag };
        copy.transform.position = position;
        copy.transform.localScale = original.transform.localScale;
        foreach (Component c in original.components)
        {
            copy.Add(c.Copy());
        }
        return copy;
    }
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new List<Component>();

    // A new object joins the scene; the host takes a prefab out of it
    public GameObject()
    {
        transform = new Transform { gameObject = this };
        Engine.scene.Add(this);
    }

    public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name);

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    /// <summary>
    /// Only OnEnable is sent when a component is added; Unity sends Awake to a new MonoBehaviour
    /// before OnEnable.
    /// </summary>
    internal Component Add(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        (c as MonoBehaviour)?.Send("OnEnable");
        return c;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public string tag => gameObject.tag;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() where T : Component
    {
        T found = GetComponent<T>();
        foreach (Transform child in transform)
        {
            found ??= child.GetComponentInChildren<T>();
        }
        return found;
    }

    internal Component Copy() => (Component)MemberwiseClone();
}

// Positions are world positions; parents keep scale 1
public class Transform : Component, IEnumerable
{
    List<Transform> children = new List<Transform>();
    public Vector3 position, localScale = new Vector3(1, 1, 1);
    public Vector3 lossyScale => localScale;

    public Transform parent
    {
        get;
        set
        {
            field?.children.Remove(this);
            field = value;
            value?.children.Add(this);
        }
    }

    public IEnumerator GetEnumerator() => children.GetEnumerator();
}

public class MonoBehaviour : Component
{
    internal bool started;

    // Messages go by name, as the engine sends them
    internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

    /// <summary>
    /// Returns nothing here, while Unity returns a Coroutine handle.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);

    public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.routine == routine);
}

// Every collider here is a box from its object's position and scale
public class Collider : Component
{
}

public class BoxCollider : Collider
{
}

// Plays nothing: says which state it would play
public class Animator : Component
{
    public void Play(string stateName) => Console.WriteLine(name + " plays " + stateName);
}

// Orthographic, looking straight down: 100 screen pixels to a world unit, screen X to X and Y to Z
public class Camera : Component
{
    public static Camera main => Engine.scene.Find(g => g.tag == "MainCamera")?.GetComponent<Camera>();

    public Ray ScreenPointToRay(Vector3 position)
    {
        Vector3 p = transform.position;
        return new Ray { origin = new Vector3(p.x + position.x / 100, p.y, p.z + position.y / 100) };
    }
}

public static class Physics
{
    // The highest box top under the ray
    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        hitInfo = default;
        Vector3 o = ray.origin;
        foreach (GameObject g in Engine.scene)
        {
            Collider c = g.GetComponent<Collider>();
            Vector3 p = g.transform.position, s = g.transform.lossyScale;
            float top = p.y + s.y / 2;
            if (c != null && Math.Abs(o.x - p.x) <= s.x / 2 && Math.Abs(o.z - p.z) <= s.z / 2 && top <= o.y
                && (hitInfo.collider == null || top > hitInfo.point.y))
            {
                hitInfo = new RaycastHit { point = new Vector3(o.x, top, o.z), collider = c };
            }
        }
        return hitInfo.collider != null;
    }
}
