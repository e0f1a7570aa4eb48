// A plain stand-in for the Unity engine, not Unity: objects, behaviours and the frame loop,
// written only from what the game's scripts and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    public static Object Instantiate(Object original)
    {
        return Instantiate(original, ((GameObject)original).transform.position, Quaternion.identity);
    }

    /// <summary>
    /// The rotation argument is ignored here and the copy keeps the original's angles, while Unity
    /// applies the given rotation.
    /// </summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var copy = Clone((GameObject)original, null);
        copy.name += "(Clone)";
        copy.transform.position = position;
        foreach (var b in copy.GetComponentsInChildren<MonoBehaviour>())
        {
            if (b.Live) b.Wake();
        }
        return copy;
    }

    static GameObject Clone(GameObject source, Transform parent)
    {
        var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
        copy.transform.parent = parent;
        copy.transform.localPosition = source.transform.localPosition;
        copy.transform.localScale = source.transform.localScale;
        copy.transform.localEulerAngles = source.transform.localEulerAngles;
        foreach (var c in source.components.Skip(1))
        {
            var component = (Component)c.MemberwiseClone();
            component.gameObject = copy;
            if (component is MonoBehaviour b) b.awake = b.started = false;
            copy.components.Add(component);
        }
        foreach (var child in source.transform.children)
        {
            Clone(child.gameObject, copy.transform);
        }
        return copy;
    }

    public static void Destroy(GameObject obj)
    {
        // Removes the object and its children at once and drops their timers, while Unity destroys
        // only after the current Update loop.
        Engine.Remove(obj);
    }

    /// <summary>Components of type T on the active objects of the scene.</summary>
    public static T[] FindObjectsOfType<T>()
    {
        return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();
    internal bool active = true, inScene = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        active = value;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        // Unity calls Awake as soon as a component is added to an active object; here Awake waits
        // for the next Engine frame.
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public T GetComponentInChildren<T>()
    {
        return GetComponentsInChildren<T>().FirstOrDefault();
    }

    public T[] GetComponentsInChildren<T>()
    {
        return Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    internal IEnumerable<GameObject> Tree()
    {
        return transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);
    }

    public static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    /// <summary>Calls the method on every behaviour of this object that has it.</summary>
    public void SendMessage(string methodName, object value)
    {
        // A method that no behaviour has is skipped silently here, while Unity's SendMessage logs
        // an error by default when there is no receiver.
        foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Send(methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public override string name
    {
        get => gameObject.name;
        set => gameObject.name = value;
    }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

    public T GetComponentInParent<T>()
    {
        for (var t = transform; t != null; t = t.parent)
        {
            if (t.GetComponent<T>() is T c) return c;
        }
        return default;
    }
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Vector3 localEulerAngles;
    internal readonly List<Transform> children = new List<Transform>();
    Transform _parent;

    public Vector3 position
    {
        // Only the parent's position is added here; Unity's transform also applies the parent's
        // rotation and scale.
        get => _parent == null ? localPosition : _parent.position + localPosition;
        set => localPosition = _parent == null ? value : value - _parent.position;
    }

    public Transform parent
    {
        get => _parent;
        set
        {
            var world = position;
            _parent?.children.Remove(this);
            _parent = value;
            _parent?.children.Add(this);
            position = world;
        }
    }

    public Transform GetChild(int index) => children[index];
}

public class MonoBehaviour : Component
{
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    internal bool awake, started;

    internal bool Live => gameObject.inScene && gameObject.activeInHierarchy;

    internal void Wake()
    {
        awake = true;
        Send("Awake");
    }

    /// <summary>Calls a message by name, private ones too; nothing happens when there is none.</summary>
    internal void Send(string method, object value = null)
    {
        var key = (GetType(), method);
        if (!methods.TryGetValue(key, out var m))
        {
            methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
        m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
    }

    public void Invoke(string methodName, float time)
    {
        Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time });
    }

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time, rate = repeatRate });
    }

    public void CancelInvoke(string methodName)
    {
        Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
    }

    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Resume(this, routine);
    }
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

/// <summary>
/// The host's side of the stand-in: the scene, its clock and its frame loop.
/// </summary>
public static class Engine
{
    public const float deltaTime = 0.02f;
    static int frame;
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Timer> timers = new List<Timer>();

    internal class Timer
    {
        internal MonoBehaviour owner;
        internal string method;
        internal IEnumerator routine;
        internal float due, rate = -1;
    }

    public static float time => frame * deltaTime;

    /// <summary>Starts a fresh empty scene: no objects, assets, timers or input, and the clock at 0.</summary>
    public static void NewScene()
    {
        objects.Clear();
        timers.Clear();
        Resources.assets.Clear();
        Input.Reset();
        frame = 0;
    }

    public static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--) Frame();
    }

    public static void Frame()
    {
        frame++;
        // Unity may run FixedUpdate zero or several times in a frame; here it runs exactly once
        // per frame, on the same 0.02 second step.
        var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (var b in behaviours) if (b.Live && !b.awake) b.Wake();
        foreach (var b in behaviours)
        {
            if (b.Live && !b.started)
            {
                b.started = true;
                b.Send("Start");
            }
        }
        foreach (var b in behaviours) if (b.Live) b.Send("FixedUpdate");
        foreach (var r in Object.FindObjectsOfType<Rigidbody2D>()) r.Step(deltaTime);
        foreach (var b in behaviours) if (b.Live) b.Send("Update");
        Timer t;
        while ((t = timers.Where(x => x.due <= time + 1e-4f && x.owner.Live).OrderBy(x => x.due).FirstOrDefault()) != null)
        {
            timers.Remove(t);
            if (t.routine != null)
            {
                Resume(t.owner, t.routine);
                continue;
            }
            if (t.rate >= 0)
            {
                t.due += t.rate;
                timers.Add(t);
            }
            t.owner.Send(t.method);
        }
        Input.EndFrame();
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            // A yield other than WaitForSeconds waits for the next frame.
            var wait = (routine.Current as WaitForSeconds)?.seconds ?? deltaTime / 2;
            timers.Add(new Timer { owner = owner, routine = routine, due = time + wait });
        }
    }

    internal static void Remove(GameObject obj)
    {
        obj.transform.parent = null;
        foreach (var g in obj.Tree().ToList())
        {
            g.inScene = false;
            objects.Remove(g);
            timers.RemoveAll(t => t.owner.gameObject == g);
        }
    }
}
