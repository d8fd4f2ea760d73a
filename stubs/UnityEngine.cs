// Stand-in for the Unity engine (UnityEngine), which cannot run here: not Unity's code,
// only the members the game's scripts call, and PlayerLoop, which plays the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
    internal bool destroyed;
    public virtual string name { get; set; } = "";
    static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
    public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => Alive(o);

    public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
    public static Object[] FindObjectsOfType(Type type) {
        var found = PlayerLoop.components.Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
        var array = (Object[])Array.CreateInstance(type, found.Length);
        Array.Copy(found, array, found.Length);
        return array;
    }
}

public class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    public readonly Transform transform;
    public bool activeSelf { get; private set; } = true;
    /// <summary>
    /// Parents are ignored. In Unity, activeInHierarchy is false whenever any parent is inactive,
    /// but here it is only activeSelf.
    /// </summary>
    public bool activeInHierarchy => activeSelf;

    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    // As the serializer does for scene objects: no public string, UnityEvent, List or array field is left null.
    public T AddComponent<T>() where T : Component, new() {
        // Unity sends Awake and OnEnable during AddComponent on an active object. Here both wait
        // for the next PlayerLoop.Frame, which also wakes components on inactive objects.
        var component = new T { gameObject = this };
        foreach(var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
            var type = field.FieldType;
            if(field.GetValue(component) != null) continue;
            if(type == typeof(string)) field.SetValue(component, "");
            else if(type.IsArray) field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
            else if(type == typeof(Events.UnityEvent) || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                field.SetValue(component, Activator.CreateInstance(type));
        }
        components.Add(component);
        PlayerLoop.components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) {
        if(activeSelf == value) return;
        activeSelf = value;
        foreach(var behaviour in components.OfType<MonoBehaviour>().ToList())
            if(behaviour.awake && behaviour.enabled) PlayerLoop.Send(behaviour, value ? "OnEnable" : "OnDisable");
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    internal bool awake, started;

    public void StartCoroutine(string methodName) {
        StartCoroutine((IEnumerator)GetType().GetMethod(methodName, PlayerLoop.Any).Invoke(this, null));
    }

    /// <summary>
    /// Unity stops a behaviour's coroutines when its GameObject is deactivated or destroyed. Here
    /// they keep running until they end or Reset clears them.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(new PlayerLoop.Routine { body = routine });
}

public class Transform : Component {
    Vector3 angles;
    public Vector3 eulerAngles { get => angles; set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
    public Quaternion rotation => new Quaternion { eulerAngles = angles };
    /// <summary>
    /// relativeTo is ignored and the Euler angles are simply added. Unity composes the rotations,
    /// so Space.Self and Space.World can give different results.
    /// </summary>
    public void Rotate(float x, float y, float z, Space relativeTo) => eulerAngles = new Vector3(angles.x + x, angles.y + y, angles.z + z);
    static float Wrap(float angle) => (angle % 360 + 360) % 360;
}

public class RectTransform : Transform {
    public Vector2 anchoredPosition;
}

public class Renderer : Component {
    public Material[] sharedMaterials;
    public Material[] materials => sharedMaterials;
    /// <summary>
    /// Unity's Renderer.material returns a per-renderer copy of the first material, but here it is
    /// the shared material itself.
    /// </summary>
    public Material material { get => sharedMaterials[0]; set => sharedMaterials[0] = value; }
}

public class Camera : Behaviour {
    public static Camera current;

    public void Render() {
        current = this;
        foreach(var renderer in PlayerLoop.components.OfType<Renderer>().Where(r => r.gameObject.activeSelf).ToList())
            foreach(var behaviour in renderer.gameObject.components.OfType<MonoBehaviour>().Where(PlayerLoop.Live).ToList())
                PlayerLoop.Send(behaviour, "OnWillRenderObject");
        current = null;
    }
}

public class Material : Object { }
public class Sprite : Object { }
public class Canvas : Behaviour { }

public class AudioListener : Behaviour {
    public static float volume = 1;
}

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static readonly Vector3 zero;
}

public struct Quaternion {
    public Vector3 eulerAngles;
}

public struct Color {
    /// <summary>
    /// The arguments are dropped, unlike Unity's Color, which stores r, g, b and a.
    /// </summary>
    public Color(float r, float g, float b, float a) { }
}

public static class Mathf {
    public static int Abs(int value) => Math.Abs(value);
    public static float Floor(float value) => MathF.Floor(value);
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float Sign(float value) => value >= 0 ? 1 : -1;
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
}

public static class Time {
    public static float time, deltaTime;
}

public static class Screen {
    public static int width = 1280, height = 720;
}

// Touches and keys are set by the host (or a test) for the frame.
public static class Input {
    public static readonly List<Touch> touches = new List<Touch>();
    public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
    public static int touchCount => touches.Count;
    public static Touch GetTouch(int index) => touches[index];
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public struct Touch {
    public Vector2 position, deltaPosition;
    public TouchPhase phase;
}

public enum TouchPhase { Moved }
public enum KeyCode { Escape }
public enum Space { World, Self }

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerPrefs {
    internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
    public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) ? (int)value : defaultValue;
    public static void SetInt(string key, int value) => values[key] = value;
    public static void SetString(string key, string value) => values[key] = value;
    /// <summary>
    /// Unlike Unity, nothing is written to disk. Values live only in memory until Reset clears
    /// them.
    /// </summary>
    public static void Save() { }
}

public static class Application {
    public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
}

public class WaitForSeconds {
    public readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Random {
    static readonly System.Random random = new System.Random();
    public static int Range(int min, int max) => random.Next(min, max);
}

// The stand-in player loop: what Unity's player does each frame, and a scene unload.
public static class PlayerLoop {
    internal const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    internal static readonly List<Component> components = new List<Component>();
    static readonly List<Routine> routines = new List<Routine>();

    internal class Routine {
        public IEnumerator body;
        public float resumeAt;
    }

    internal static void Send(Component component, string message) => component.GetType().GetMethod(message, Any, Type.EmptyTypes)?.Invoke(component, null);

    internal static bool Live(Behaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeSelf;

    static List<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();

    internal static void Step(Routine routine) {
        routines.Remove(routine);
        if(!routine.body.MoveNext()) return;
        routine.resumeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        routines.Add(routine);
    }

    public static void Frame() {
        var fresh = Behaviours().Where(b => !b.awake).ToList();
        foreach(var b in fresh) { b.awake = true; Send(b, "Awake"); }
        foreach(var b in fresh) if(Live(b)) Send(b, "OnEnable");
        Time.deltaTime = 0.02f;
        Time.time += Time.deltaTime;
        foreach(var b in Behaviours()) if(b.awake && !b.started && Live(b)) { b.started = true; Send(b, "Start"); }
        // Unity runs FixedUpdate before Update, on its own fixed step. Here FixedUpdate runs once
        // per frame, after Update.
        foreach(var message in new[] { "Update", "FixedUpdate", "LateUpdate" })
            foreach(var b in Behaviours()) if(b.awake && Live(b)) Send(b, message);
        foreach(var camera in components.OfType<Camera>().Where(Live).ToList()) camera.Render();
        foreach(var routine in routines.ToList()) if(Time.time >= routine.resumeAt) Step(routine);
        Input.keysDown.Clear();
    }

    public static void Run(float seconds) {
        for(float end = Time.time + seconds; Time.time < end;) Frame();
    }

    public static void Reset() {
        foreach(var b in Behaviours().Where(b => b.awake)) {
            if(Live(b)) Send(b, "OnDisable");
            Send(b, "OnDestroy");
        }
        foreach(var c in components) c.destroyed = c.gameObject.destroyed = true;
        components.Clear();
        routines.Clear();
        PlayerPrefs.values.Clear();
        Input.touches.Clear();
        Input.keysDown.Clear();
        Time.time = 0;
    }
}
