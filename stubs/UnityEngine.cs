// Stand-in for the Unity engine, which is not here: only the members the scripts call, plus the
// host's part (Host.Frame steps a frame, a level load replaces the scene). It renders nothing and
// plays nothing: what the screen and speaker would show is printed, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    /// <summary>
    /// Only a null reference is false here; Unity also treats destroyed objects as false.
    /// </summary>
    public static implicit operator bool(Object o) => o != null;
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Host.Resume(this, routine);
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public Transform transform;
    public bool activeSelf { get; private set; } = true;
    public bool active { get => activeSelf; set => SetActive(value); }

    public GameObject(string name)
    {
        this.name = name;
        Host.scene.Add(this);
        transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components[^1];
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        if (activeSelf != value) Console.WriteLine($"{name}: {(value ? "shown" : "hidden")}");
        activeSelf = value;
    }

    /// <summary>
    /// Inactive objects are found here too; Unity's GameObject.Find returns only active ones.
    /// </summary>
    public static GameObject Find(string name) => Host.scene.FirstOrDefault(g => g.name == name);

    public void SendMessage(string methodName)
    {
        foreach (var c in components.ToList()) Host.Call(c, methodName);
    }
}

/// <summary>The host's part: frames, coroutines and level loads.</summary>
public static class Host
{
    internal static readonly List<GameObject> scene = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new();
    static readonly HashSet<MonoBehaviour> started = new();
    static double time;
    public static Action onLevelLoaded; // builds the scene again, as the engine loads a scene file

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    /// <summary>
    /// Only public parameterless methods are found; Unity also calls private Start, Update and
    /// message methods.
    /// </summary>
    internal static object Call(Component c, string method) => c.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(c, null);

    static List<MonoBehaviour> Live() => scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

    /// <summary>Steps a frame of the given seconds, scaled by Time.timeScale; the mouse comes after Start.</summary>
    public static void Frame(float seconds, Action mouse = null)
    {
        Time.deltaTime = seconds * Time.timeScale;
        time += Time.deltaTime;
        foreach (var b in Live())
            if (started.Add(b) && Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
        mouse?.Invoke();
        foreach (var b in Live()) Call(b, "Update");
        foreach (var r in routines.ToList())
            if (r.at <= time && routines.Remove(r)) Resume(r.owner, r.routine);
        foreach (var b in Live()) Call(b, "LateUpdate");
        Input.touches.Clear();
        Input.keysDown.Clear();
        if (!Application.loading) return;
        Application.loading = false;
        scene.Clear();
        routines.Clear();
        started.Clear();
        onLevelLoaded?.Invoke();
    }
}

public class Transform : Component
{
    public Vector3 position, eulerAngles;

    /// <summary>
    /// Angles are simply added and never wrapped; Unity composes the rotation in local space and
    /// reports eulerAngles within 0 to 360.
    /// </summary>
    public void Rotate(Vector3 eulers) => eulerAngles = eulerAngles + eulers;

    public void LookAt(Vector3 point)
    {
        Vector3 d = point - position;
        eulerAngles = new Vector3(MathF.Atan2(-d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), MathF.Atan2(d.x, d.z), 0) / Mathf.Deg2Rad;
    }
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => default;
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
    public static Vector3 operator /(Vector3 a, float f) => new(a.x / f, a.y / f, a.z / f);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

/// <summary>A rotation kept as its Euler angles, applied in Unity's order: z, then x, then y.</summary>
public struct Quaternion
{
    Vector3 angles;
    public static Quaternion Euler(float x, float y, float z) => new() { angles = new Vector3(x, y, z) };

    static (float, float) Turn(float a, float b, float degrees)
    {
        float c = MathF.Cos(degrees * Mathf.Deg2Rad), s = MathF.Sin(degrees * Mathf.Deg2Rad);
        return (a * c - b * s, a * s + b * c);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        (v.x, v.y) = Turn(v.x, v.y, q.angles.z);
        (v.y, v.z) = Turn(v.y, v.z, q.angles.x);
        (v.z, v.x) = Turn(v.z, v.x, q.angles.y);
        return v;
    }
}

public static class Mathf
{
    public const float Deg2Rad = MathF.PI / 180;
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    public static int Max(int a, int b) => Math.Max(a, b);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float timeScale = 1;
}

public static class Random
{
    static readonly System.Random random = new();
    /// <summary>
    /// The maximum is never returned; Unity's float Range can return it.
    /// </summary>
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public enum TouchPhase { Began, Ended }
public enum KeyCode { Escape }

public struct Touch
{
    public TouchPhase phase;
    public Vector2 position;
}

/// <summary>The caller sets the next frame's touches and keys; the frame clears them.</summary>
public static class Input
{
    public static readonly List<Touch> touches = new();
    public static readonly HashSet<KeyCode> keysDown = new();
    public static int touchCount => touches.Count;
    public static Touch GetTouch(int index) => touches[index];
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public class Texture : Object { }
public class Texture2D : Texture { }

public struct Rect
{
    public float x, y, width, height;
}

public class GUITexture : Component
{
    Texture shown;
    public Rect pixelInset;

    public Texture texture
    {
        get => shown;
        set
        {
            if (shown != value) Console.WriteLine($"{gameObject.name}: texture {value?.name}");
            shown = value;
        }
    }

    /// <summary>
    /// Only pixelInset is tested; Unity also offsets the rectangle by the transform's position in
    /// viewport space.
    /// </summary>
    public bool HitTest(Vector2 p) =>
        p.x >= pixelInset.x && p.x < pixelInset.x + pixelInset.width && p.y >= pixelInset.y && p.y < pixelInset.y + pixelInset.height;
}

public class AudioSource : Component
{
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; Console.WriteLine($"{gameObject.name}: play"); }
    public void Stop() { isPlaying = false; Console.WriteLine($"{gameObject.name}: stop"); }
}

public enum RuntimePlatform { LinuxPlayer, Android }

/// <summary>What the host was asked is printed and kept; a level loads at the frame's end.</summary>
public static class Application
{
    public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    public static string loadedLevelName, url;
    public static int loadedLevel = -1;
    public static bool quit;
    internal static bool loading;

    public static void LoadLevel(string name) => Load(name, -1);
    public static void LoadLevel(int index) => Load(null, index);

    static void Load(string name, int index)
    {
        Console.WriteLine($"load level {name ?? index.ToString()}");
        (loadedLevelName, loadedLevel, loading) = (name, index, true);
    }

    public static void OpenURL(string url) { Console.WriteLine("open " + url); Application.url = url; }
    public static void Quit() { Console.WriteLine("quit"); quit = true; }
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, int> ints = new();
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => ints[key] = value;
    public static bool HasKey(string key) => ints.ContainsKey(key);
    public static void DeleteAll() => ints.Clear();
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
