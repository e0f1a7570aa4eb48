// A plain stand-in for the Unity engine, not Unity: values, randomness, input and resources,
// written only from what the game's scripts and its host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public float sqrMagnitude => x * x + y * y;
    public float magnitude => MathF.Sqrt(sqrMagnitude);
    public Vector2 normalized => magnitude == 0 ? this : this * (1 / magnitude);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z = 0)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public float sqrMagnitude => x * x + y * y + z * z;
    public float magnitude => MathF.Sqrt(sqrMagnitude);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion
{
    /// <summary>
    /// Here identity is an empty default value, while Unity's identity quaternion has w set to 1.
    /// </summary>
    public static Quaternion identity => default;
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color white => new Color(1, 1, 1);
    public static Color green => new Color(0, 1, 0);

    public static Color Lerp(Color from, Color to, float t)
    {
        t = Math.Clamp(t, 0, 1);
        return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
            from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
    }
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    /// <summary>Between min and max, both included.</summary>
    public static float Range(float min, float max) => min + (max - min) * random.Next(0x1000001) / 0x1000000;

    /// <summary>From min up to, but not including, max.</summary>
    public static int Range(int min, int max) => random.Next(min, max);
}

public enum KeyCode
{
    A, D, E, M, Q, S, W
}

/// <summary>
/// Keys, buttons and axes, set by the host. A key or button is down only in the frame after it was
/// pressed.
/// </summary>
public static class Input
{
    static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
    static readonly HashSet<string> buttonsDown = new HashSet<string>();
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
    /// <summary>
    /// An axis that was never set gives 0 here, while Unity throws an ArgumentException for an axis
    /// that is not set up.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

    public static void Hold(KeyCode key, bool pressed)
    {
        if (!pressed) held.Remove(key);
        else if (held.Add(key)) down.Add(key);
    }

    public static void Press(KeyCode key) => down.Add(key);
    public static void Press(string buttonName) => buttonsDown.Add(buttonName);
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;

    internal static void EndFrame()
    {
        down.Clear();
        buttonsDown.Clear();
    }

    internal static void Reset()
    {
        EndFrame();
        held.Clear();
        axes.Clear();
    }
}

public static class Resources
{
    internal static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();

    public static Object Load(string path) => assets.GetValueOrDefault(path)?.FirstOrDefault();
    public static Object Load(string path, Type systemTypeInstance) => assets.GetValueOrDefault(path)?.FirstOrDefault(systemTypeInstance.IsInstanceOfType);
    public static T[] LoadAll<T>(string path) => assets.GetValueOrDefault(path)?.OfType<T>().ToArray() ?? new T[0];

    /// <summary>For the host: puts assets under a path. A GameObject asset leaves the scene.</summary>
    public static void Add(string path, params Object[] objects)
    {
        foreach (var go in objects.OfType<GameObject>()) Engine.Remove(go);
        assets[path] = objects.ToList();
    }
}
