// A plain stand-in for the Unity engine, which can't run here: the members src/ calls, no physics.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// This is true for any non-null reference, unlike Unity, which also gives false for a
    /// destroyed object.
    /// </summary>
    public static implicit operator bool(Object o) => o is not null;

    public static void Destroy(GameObject obj, float delay) =>
        Engine.Later(delay, () => Engine.scene.RemoveAll(obj.transform.Below().Contains));
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new() { gameObject = this };
        components.Add(c);
        Engine.Later(0, () => Engine.Call(c, "Start"));
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string method, object value)
    {
        components.ToList().ForEach(c => Engine.Call(c, method, value));
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();

    public T[] GetComponentsInChildren<T>() => Below().SelectMany(o => o.components).OfType<T>().ToArray();

    internal IEnumerable<GameObject> Below() => transform.children.SelectMany(c => c.Below()).Prepend(gameObject);
}

public class Transform : Component
{
    public Transform parent;
    internal List<Transform> children = new();
    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform p)
    {
        parent = p;
        p.children.Add(this);
    }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public class WaitForSeconds(float seconds)
{
    public float seconds = seconds;
}

public class Camera : Component
{
    public static Camera main => Engine.scene.Find(o => o.tag == "MainCamera")?.GetComponent<Camera>();
}

public class AudioSource : Component
{
    public bool isPlaying;

    public void Play() => isPlaying = true;
}

public class ParticleSystem : Component
{
    public bool isPlaying;
    public CollisionModule collision = new();

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;

    public struct Particle { }

    public class CollisionModule
    {
        public bool enabled = true;
    }
}

public struct ParticleCollisionEvent
{
    public Vector3 intersection;
}

public static class ParticlePhysicsExtensions
{
    /// <summary>
    /// Ignores the system and other and always reports one default event, unlike Unity, which fills
    /// the list with actual particle collisions.
    /// </summary>
    public static int GetCollisionEvents(this ParticleSystem system, GameObject other, List<ParticleCollisionEvent> events)
    {
        events.Clear();
        events.Add(default);
        return events.Count;
    }
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public float explosionForce;

    /// <summary>
    /// Only adds force to a running total, unlike Unity, which applies a force that depends on
    /// distance, radius and mode.
    /// </summary>
    public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode) => explosionForce += force;
}

public enum ForceMode { Force }

public struct Vector3
{
    public static readonly Vector3 zero;
}

public class Collision
{
    public GameObject gameObject;
}

public static class Engine
{
    public static List<GameObject> scene = new();
    static float time;
    static List<(float when, Action action)> due = new();

    // One frame: the clock moves on, then what is due runs (Start, coroutines, removals).
    public static void Step(float seconds)
    {
        time += seconds;
        foreach (var d in due.Where(d => d.when <= time).ToList())
        {
            due.Remove(d);
            d.action();
        }
    }

    internal static void Later(float delay, Action action) => due.Add((time + delay, action));

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
            Later((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume(routine));
    }

    internal static void Call(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
}
