// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.SceneManagement). It is not Unity: it is a plain host that holds only the members the
// scripts in src/ call, so that they build and run outside the editor. UnityHost.cs drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
    }

    public class Object
    {
        public string name;
        internal virtual bool IsDestroyed => false;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.IsDestroyed, yNull = y is null || y.IsDestroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsDestroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>Carried out at the end of the frame.</summary>
        public static void Destroy(Object obj) => UnityHost.QueueDestroy(obj);

        /// <summary>
        /// The rotation argument is ignored here, while Unity gives the copy that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = UnityHost.Clone(original);
            copy.transform.position = position;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool destroyed;
        internal bool isAsset;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            UnityHost.Register(this);
        }

        internal override bool IsDestroyed => destroyed;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            UnityHost.ActiveChanged(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Awake runs at once when the object is active.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            UnityHost.Awaken(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool IsDestroyed => gameObject is null || gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour script) script.awoken = script.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// enabled is a plain field here, so changing it runs no OnEnable or OnDisable, as setting
        /// Unity's enabled property does.
        /// </summary>
        public bool enabled = true;
    }

    public sealed class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => UnityHost.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>position is the parent's position plus localPosition; rotation and scale are not composed.</summary>
    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        /// <summary>Keeps the world position, as Unity does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class Sprite : Object
    {
        public Sprite(string name = "blank") { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name = "blank") { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        public string lastTrigger;
        public void SetTrigger(string trigger) => lastTrigger = trigger;
    }

    /// <summary>Play on a disabled source, or on an inactive object, is not heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>Host side: the clip this source last played where it could be heard.</summary>
        public AudioClip heardClip;
        public void Play()
        {
            if (enabled && gameObject.activeInHierarchy) heardClip = clip;
        }
    }

    /// <summary>Every collider is a unit box centred on its object's position.</summary>
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    /// <summary>Screen and world map one to one; a ray points along +z.</summary>
    public class Camera : Behaviour
    {
        public float aspect = 16f / 9f;
        /// <summary>
        /// Unlike Unity, a disabled camera on the tagged object still counts here, because only
        /// whether the object is active is checked.
        /// </summary>
        public static Camera main => UnityHost.SceneObjects()
            .Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Ray ScreenPointToRay(Vector3 position) => new Ray(position, new Vector3(0, 0, 1));
    }

    public static class Physics2D
    {
        /// <summary>
        /// Direction and distance are ignored: the stub reports the collider at the origin point,
        /// while Unity casts along the direction up to the distance and reports the first collider
        /// crossed.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) =>
            new RaycastHit2D { collider = UnityHost.ColliderAt(origin) };
    }

    public enum KeyCode { None, Escape, Menu }

    public static class Input
    {
        public static Vector3 mousePosition => UnityHost.pointer;
        /// <summary>
        /// Only the left button is ever reported, and only in a frame the host marks as pressed;
        /// Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && UnityHost.pressedThisFrame;
        public static bool GetKey(KeyCode key) => UnityHost.keys.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    /// <summary>Ints kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    /// <summary>Int ranges leave out the upper bound.</summary>
    public static class Random
    {
        internal static System.Random source = new System.Random();
        public static int Range(int min, int max) => source.Next(min, max);
        public static int RandomRange(int min, int max) => Range(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => UnityHost.Print(message?.ToString());
        public static void LogError(object message) => UnityHost.Print("Error: " + message);
    }

    public enum RuntimePlatform { WindowsEditor, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform => UnityHost.Platform;
        public static int loadedLevel => UnityHost.SceneIndex;
        /// <summary>
        /// The application keeps running: Quit only sets a flag for the host, while Unity closes
        /// the player.
        /// </summary>
        public static void Quit() => UnityHost.QuitCalled = true;
        /// <summary>
        /// Unlike Unity, no page is opened; the URL is only kept for the host to read.
        /// </summary>
        public static void OpenURL(string url) => UnityHost.OpenedUrl = url;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        /// <summary>Clamped to [0, 1].</summary>
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
        /// <summary>
        /// The body is empty: Unity resizes the image to its sprite's pixel size, but this stub
        /// changes nothing.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        /// <summary>
        /// There is always one EventSystem here, while Unity gives null when the scene has none.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();
        /// <summary>False unless the host says the pointer is on UI.</summary>
        public bool IsPointerOverGameObject(int pointerId) => UnityHost.PointerOnUI;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Carried out at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => UnityHost.pendingScene = sceneName;
    }
}
