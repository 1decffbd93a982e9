// Stands in for the Unity engine: the frame loop (own Engine.Frame), Time, Input and KeyCode.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

// Own API of the stand-in: the one scene of the process and its frame loop.
public static class Engine
{
    public const float FrameTime = 1f / 60f;

    internal static readonly List<GameObject> Objects = new List<GameObject>();
    internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
    internal static readonly List<Object> Doomed = new List<Object>();
    private static readonly Dictionary<(Type, string, int), MethodInfo> Methods = new Dictionary<(Type, string, int), MethodInfo>();

    // Runs one frame of 1/60 s: Start, Update, coroutines, FixedUpdate and physics.
    public static void Frame()
    {
        Time.Advance();
        MonoBehaviour[] live = Objects.Where(g => g._live).SelectMany(g => g._components.OfType<MonoBehaviour>()).ToArray();
        foreach (MonoBehaviour m in live)
        {
            if (!m._started && m.isActiveAndEnabled)
            {
                m._started = true;
                if (Call(m, "Start") is System.Collections.IEnumerator routine)
                {
                    StartCoroutine(m, routine, null);
                }
            }
        }
        Send(live, "Update");
        foreach (Coroutine c in Coroutines.ToArray())
        {
            c.Step();
        }
        Coroutines.RemoveAll(c => c.Done);
        // FixedUpdate and the physics step run once per frame, after Update and coroutines, and
        // not at all while timeScale is 0; Unity runs them on their own fixed timestep, before
        // Update, zero or more times per frame.
        if (Time.timeScale > 0f)
        {
            Send(live, "FixedUpdate");
            Physics.Step(Time.deltaTime);
        }
        foreach (Object d in Doomed.ToArray())
        {
            Doomed.Remove(d);
            DestroyNow(d);
        }
        Input.EndFrame();
    }

    private static void Send(MonoBehaviour[] live, string message)
    {
        foreach (MonoBehaviour m in live)
        {
            if (m._started && m.isActiveAndEnabled)
            {
                Call(m, message);
            }
        }
    }

    // Calls a message method by name, private ones too, as the engine does; logs what it throws.
    internal static object Call(MonoBehaviour m, string name, params object[] args)
    {
        MethodInfo method = FindMethod(m.GetType(), name, args.Length);
        if (method == null)
        {
            return null;
        }
        try
        {
            return method.Invoke(m, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
            return null;
        }
    }

    private static MethodInfo FindMethod(Type type, string name, int argCount)
    {
        if (!Methods.TryGetValue((type, name, argCount), out MethodInfo found))
        {
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argCount);
            }
            Methods[(type, name, argCount)] = found;
        }
        return found;
    }

    internal static void Wake(MonoBehaviour m)
    {
        if (!m._awoken)
        {
            m._awoken = true;
            Call(m, "Awake");
        }
        if (m._gameObject._live && !m._destroyed)
        {
            Call(m, "OnEnable");
        }
    }

    // Brings the object and its children in line with activeInHierarchy: Awake and OnEnable
    // when they become active, their coroutines end when they stop.
    internal static void Sync(GameObject go)
    {
        bool now = go.activeInHierarchy;
        if (now != go._live)
        {
            go._live = now;
            foreach (MonoBehaviour m in go._components.OfType<MonoBehaviour>().ToArray())
            {
                if (now)
                {
                    Wake(m);
                }
                else
                {
                    // Deactivation only ends the coroutines here; Unity also sends OnDisable to
                    // each enabled behaviour.
                    StopCoroutines(c => c.Owner == m);
                }
            }
        }
        foreach (Transform child in go._transform._children.ToArray())
        {
            Sync(child.gameObject);
        }
    }

    internal static void DestroyNow(Object obj)
    {
        if (obj._destroyed)
        {
            return;
        }
        if (obj is GameObject go)
        {
            go.SetActive(false);
            foreach (Transform child in go._transform._children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component c in go._components.ToArray())
            {
                DestroyNow(c);
            }
            go._transform._parent?._children.Remove(go._transform);
            Objects.Remove(go);
        }
        else if (obj is Component c && !(c is Transform))
        {
            if (c is MonoBehaviour m)
            {
                StopCoroutines(r => r.Owner == m);
                // As in the engine, a component that woke up hears OnDestroy.
                if (m._awoken)
                {
                    Call(m, "OnDestroy");
                }
            }
            c._gameObject._components.Remove(c);
        }
        obj._destroyed = true;
    }

    internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine, string name)
    {
        if (!owner._gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
            return null;
        }
        var c = new Coroutine(owner, routine, name);
        Coroutines.Add(c);
        c.Step();
        return c;
    }

    internal static void StopCoroutines(Predicate<Coroutine> match)
    {
        foreach (Coroutine c in Coroutines)
        {
            c.Done |= match(c);
        }
    }

    // Own API: takes an object and its children out of the scene, as a prefab asset that
    // Instantiate clones into the scene.
    public static void MakeAsset(GameObject go)
    {
        go._asset = true;
        Sync(go);
    }
}

public static class Time
{
    private static float _timeScale = 1f;

    public static float timeScale { get { return _timeScale; } set { _timeScale = Mathf.Max(0f, value); } }
    public static float deltaTime { get { return Engine.FrameTime * _timeScale; } }
    public static float time { get; private set; }
    public static float realtimeSinceStartup { get; private set; }
    public static int frameCount { get; private set; }

    /// <summary>
    /// Each frame adds a fixed 1/60 s to realtimeSinceStartup, and deltaTime times that to time; in
    /// Unity realtimeSinceStartup follows the wall clock and deltaTime the measured frame length.
    /// </summary>
    internal static void Advance()
    {
        frameCount++;
        realtimeSinceStartup += Engine.FrameTime;
        time += deltaTime;
    }
}

public static class Input
{
    private static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
    private static bool _down;

    public static Vector3 mousePosition { get; private set; }

    // Own API: a tap at screen pixels, seen by the next frame.
    public static void Tap(Vector3 screenPos)
    {
        mousePosition = screenPos;
        _down = true;
    }

    // Own API: a key pressed, seen by the next frame.
    public static void Key(KeyCode key) { Keys.Add(key); }

    /// <summary>
    /// Only button 0 can report a press here; Unity also reports buttons 1 and 2.
    /// </summary>
    public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
    public static bool GetKeyDown(KeyCode key) { return Keys.Contains(key); }

    internal static void EndFrame()
    {
        _down = false;
        Keys.Clear();
    }
}

public enum KeyCode
{
    Escape = 27
}
