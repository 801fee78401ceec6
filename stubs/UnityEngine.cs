// Stand-in for the Unity engine (not Unity itself): the few members that the game's scripts, the
// example and the tests call, each behaving plainly. The frame loop,
// scenes, coroutines, triggers and the host's entry points are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which clones any Object, this stub ignores the rotation and casts the original
    /// to GameObject, so passing a component or another Object throws an InvalidCastException.
    /// </summary>
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aGone = !a, bGone = !b;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate((GameObject)original, position);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal int born;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Join(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public GameObject gameObject { get { return this; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public void SetActive(bool value) { activeSelf = value; }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            Attach(component);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() where T : Component
        {
            // Unlike Unity, which by default skips inactive objects, this stub also searches this
            // object and its children when they are not active; only destroyed components are
            // passed over.
            return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c);
        }

        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(script, methodName, null);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined gives an empty array in this stub, where Unity throws.
            return Engine.Scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Animation animation { get { return gameObject.animation; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Collider collider { get { return gameObject.collider; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));
        }
    }

    public class Coroutine { }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Position follows the parent's; yaw and pitch (degrees) add to the parent's.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        float yaw, pitch;
        public Vector3 localPosition;
        /// <summary>
        /// This stub stores localScale and copies it, but unlike Unity the scale never changes
        /// positions or children.
        /// </summary>
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and scale do not act on the local position: it
            // is only added to the parent's position.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 localEulerAngles
        {
            // Roll is not kept: z always reads 0 here, and a z given to the setter is dropped,
            // unlike Unity.
            get { return new Vector3(Wrap(pitch), Wrap(yaw), 0f); }
            set { pitch = value.x; yaw = value.y; }
        }

        float WorldYaw { get { return yaw + (parentTransform == null ? 0f : parentTransform.WorldYaw); } }
        float WorldPitch { get { return pitch + (parentTransform == null ? 0f : parentTransform.WorldPitch); } }

        public Vector3 forward
        {
            get
            {
                double y = WorldYaw * Math.PI / 180, p = WorldPitch * Math.PI / 180;
                return new Vector3((float)(Math.Sin(y) * Math.Cos(p)), (float)-Math.Sin(p), (float)(Math.Cos(y) * Math.Cos(p)));
            }
        }

        public Vector3 right
        {
            get { double y = WorldYaw * Math.PI / 180; return new Vector3((float)Math.Cos(y), 0f, (float)-Math.Sin(y)); }
        }

        public Vector3 up { get { return Vector3.Cross(forward, right); } }

        static float Wrap(float angle) { return ((angle % 360f) + 360f) % 360f; }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 point)
        {
            Vector3 d = point - position;
            if (d.magnitude == 0f) return;
            float worldYaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float worldPitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            yaw = worldYaw - WorldYaw + yaw;
            pitch = worldPitch - WorldPitch + pitch;
        }

        public void Translate(Vector3 translation)
        {
            position = position + right * translation.x + up * translation.y + forward * translation.z;
        }

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localScale = other.localScale;
            yaw = other.yaw;
            pitch = other.pitch;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Engine.Scene.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
            }
        }

        float HalfHeight { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 point)
        {
            float x = (point.x / Screen.width * 2f - 1f) * HalfHeight * Aspect;
            float y = (point.y / Screen.height * 2f - 1f) * HalfHeight;
            return new Ray(transform.position, transform.forward + transform.right * x + transform.up * y);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 d = point - transform.position;
            float depth = Vector3.Dot(d, transform.forward);
            float x = Vector3.Dot(d, transform.right) / depth / (HalfHeight * Aspect);
            float y = Vector3.Dot(d, transform.up) / depth / HalfHeight;
            return new Vector3((x + 1f) / 2f * Screen.width, (y + 1f) / 2f * Screen.height, depth);
        }
    }

    /// <summary>A sphere of the given radius around its object's position.</summary>
    public class Collider : Behaviour
    {
        public float radius = 0.5f;
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; private set; }
        public Vector3 direction { get; private set; }
    }

    public struct RaycastHit
    {
        internal RaycastHit(Collider collider, Vector3 point) { this.collider = collider; this.point = point; }
        public Collider collider { get; private set; }
        public Vector3 point { get; private set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>The nearest active collider that the ray enters within maxDistance; one that
        /// holds the ray's origin is passed over.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default(RaycastHit);
            float nearest = maxDistance;
            bool found = false;
            foreach (Collider collider in Engine.ActiveColliders())
            {
                Vector3 offset = ray.origin - collider.transform.position;
                float b = Vector3.Dot(offset, ray.direction);
                float c = Vector3.Dot(offset, offset) - collider.radius * collider.radius;
                float discriminant = b * b - c;
                if (c <= 0f || discriminant <= 0f) continue;
                float distance = -b - (float)Math.Sqrt(discriminant);
                if (distance < 0f || distance > nearest) continue;
                nearest = distance;
                hitInfo = new RaycastHit(collider, ray.origin + ray.direction * distance);
                found = true;
            }
            return found;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Touch[] current = new Touch[0];
        internal static KeyCode keyDown;
        static Vector3 lastPosition;

        internal static void Set(Touch[] touches, KeyCode key)
        {
            current = touches ?? new Touch[0];
            keyDown = key;
            if (current.Length > 0) lastPosition = current[current.Length - 1].position;
        }

        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }
        /// <summary>
        /// Gives the position of the last touch seen, kept after the touches end, where Unity
        /// reports the mouse pointer.
        /// </summary>
        public static Vector3 mousePosition { get { return lastPosition; } }
        public static Touch GetTouch(int index) { return current[index]; }
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }

        /// <summary>As Unity's mouse simulation: true when touch 0 began this frame.</summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 800 by 480 in this stub, unlike Unity, which reports the real
        /// display size.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        /// <summary>
        /// Only prints the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("OpenURL " + url); }
        /// <summary>
        /// Only sets a flag, where Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.Quitting = true; }
    }

    /// <summary>Kept in playerprefs.txt in the folder that the program runs in.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (System.IO.File.Exists(FileName))
                        foreach (string line in System.IO.File.ReadAllLines(FileName))
                        {
                            int split = line.LastIndexOf('=');
                            if (split > 0) values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                        }
                }
                return values;
            }
        }

        static void Save() { System.IO.File.WriteAllLines(FileName, Values.Select(v => v.Key + "=" + v.Value)); }

        public static int GetInt(string key) { int value; return Values.TryGetValue(key, out value) ? value : 0; }
        /// <summary>
        /// Every SetInt writes the file at once, while Unity saves PlayerPrefs on quit or on
        /// PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int min, int max) { return generator.Next(min, max); }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int CeilToInt(float value) { return (int)Math.Ceiling(value); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message.ToString()); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m == 0f ? this : this * (1f / m); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This default has all four components at 0, unlike Unity's identity, whose w is 1.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Material
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class TrailRenderer : Renderer { }

    /// <summary>Remembers the clip playing.</summary>
    public class Animation : Behaviour
    {
        string playing;
        public void Play(string clip) { playing = clip; }
        /// <summary>
        /// A clip counts as playing until another Play call, where Unity's IsPlaying turns false
        /// once the clip ends.
        /// </summary>
        public bool IsPlaying(string clip) { return playing == clip; }
    }

    public class AudioClip : Object { }

    /// <summary>There is no sound device here: playing a clip does nothing.</summary>
    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
