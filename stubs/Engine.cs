// Stand-in for the Unity player's loop (not Unity itself): scenes, frames, script messages,
// coroutines, triggers and destroys, driven by the host (the example and the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
            public int frame;
        }

        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<Routine> routines = new List<Routine>();
        static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static HashSet<long> contacts = new HashSet<long>();
        static int pendingLoad = -1;
        static int frameCount;
        static double now;

        internal static List<GameObject> Scene = new List<GameObject>();

        /// <summary>The running scene's objects.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return Scene; } }
        public static string SceneName { get; private set; }
        /// <summary>Exceptions thrown by script messages, printed and counted.</summary>
        public static int Exceptions { get; private set; }
        public static bool Quitting { get; internal set; }
        public static readonly List<string> Log = new List<string>();

        /// <summary>Starts afresh: no scenes, objects, time or log.</summary>
        public static void Reset()
        {
            scenes.Clear();
            Clear();
            pendingLoad = -1;
            Time.timeScale = 1f;
            Exceptions = 0;
            Quitting = false;
            Log.Clear();
        }

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static void Load(string name)
        {
            RequestLoad(SceneIndex(name));
            LoadPending();
        }

        /// <summary>Keeps a template out of the scene: it never runs, is never found nor hit.</summary>
        public static void MakePrefab(GameObject template)
        {
            Scene.Remove(template);
            foreach (Transform child in template.transform.children) MakePrefab(child.gameObject);
        }

        public static void Print(string line)
        {
            Console.WriteLine(line);
            Log.Add(line);
        }

        /// <summary>One frame: Start of new scripts, Update, due coroutines, triggers, due
        /// destroys, then a requested scene load.</summary>
        public static void Frame(float seconds, Touch[] touches = null, KeyCode key = KeyCode.None)
        {
            Input.Set(touches, key);
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            frameCount++;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started).ToList())
            {
                if (!Live(script)) continue;
                script.started = true;
                Call(script, "Start", null);
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started).ToList())
                if (Live(script)) Call(script, "Update", null);
            foreach (Routine routine in routines.ToList())
            {
                if (!Live(routine.owner.gameObject)) routines.Remove(routine);
                else if (routine.frame < frameCount && now >= routine.due && !Step(routine)) routines.Remove(routine);
            }
            Triggers();
            foreach (KeyValuePair<Object, double> due in destroys.Where(d => now >= d.Value).ToList())
            {
                destroys.Remove(due);
                Remove(due.Key);
            }
            LoadPending();
        }

        static bool Live(GameObject g) { return g && g.activeInHierarchy; }
        static bool Live(MonoBehaviour script) { return script && script.enabled && Live(script.gameObject); }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return Scene.Where(Live).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled);
        }

        internal static IEnumerable<Collider> ActiveColliders()
        {
            return Scene.Where(Live).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);
        }

        internal static void Join(GameObject g)
        {
            g.born = frameCount;
            Scene.Add(g);
        }

        /// <summary>Calls a script message (a method found by reflection, private or public);
        /// an exception from it is printed and counted, and the frame goes on.</summary>
        internal static object Call(MonoBehaviour script, string name, object argument)
        {
            Type type = script.GetType();
            string key = type.FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = method;
            }
            if (method == null) return null;
            try
            {
                return method.Invoke(script, method.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, type.Name + "." + name);
                return null;
            }
        }

        static void Report(Exception e, string where)
        {
            Exceptions++;
            Print(e.GetType().Name + ": " + e.Message + " (" + where + ")");
        }

        /// <summary>The routine runs at once to its first yield.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (body != null && Step(routine)) routines.Add(routine);
            return new Coroutine();
        }

        static bool Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Report(e, routine.owner.GetType().Name + " coroutine");
                return false;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.frame = frameCount;
            routine.due = now + (wait == null ? 0 : wait.seconds) - 1e-6;
            return true;
        }

        /// <summary>Sends OnTriggerEnter for each pair of colliders that overlap now and did not in
        /// the frame before, to the scripts of each one's object and of the objects above it. An
        /// object made this frame joins from the next, once its scripts have started.</summary>
        static void Triggers()
        {
            // Unity sends OnTriggerEnter only when at least one of the two colliders is a trigger
            // and one side has a Rigidbody; this stub pairs any two enabled colliders whose
            // spheres, given by centre and radius, overlap.
            List<Collider> colliders = ActiveColliders().Where(c => c.gameObject.born < frameCount).ToList();
            HashSet<long> touching = new HashSet<long>();
            List<Collider[]> entered = new List<Collider[]>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    long pair = Math.Min(a.id, b.id) * 1000000000L + Math.Max(a.id, b.id);
                    touching.Add(pair);
                    if (!contacts.Contains(pair)) entered.Add(new[] { a, b });
                }
            contacts = touching;
            foreach (Collider[] pair in entered)
            {
                SendTrigger(pair[0], pair[1]);
                SendTrigger(pair[1], pair[0]);
            }
        }

        static void SendTrigger(Collider collider, Collider other)
        {
            for (Transform t = collider.transform; collider && other && t != null; t = t.parent)
                foreach (MonoBehaviour script in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Call(script, "OnTriggerEnter", other);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) destroys.Add(new KeyValuePair<Object, double>(obj, now + t - 1e-6));
        }

        /// <summary>A GameObject goes with its children; a component is removed from its object.</summary>
        static void Remove(Object obj)
        {
            GameObject g = obj as GameObject;
            if (!obj) return;
            if (g == null)
            {
                Component component = (Component)obj;
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
            // Only OnDisable is sent here; Unity also sends OnDestroy to the scripts of a
            // destroyed object, which this stub never does.
            foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>().ToList())
                if (Live(script)) Call(script, "OnDisable", null);
            End(g);
            Scene.Remove(g);
        }

        static void End(GameObject g)
        {
            g.destroyed = true;
            foreach (Component component in g.components) component.destroyed = true;
        }

        /// <summary>Copies a GameObject with its children and components into the running scene;
        /// fields that point into the copied tree point into the copy.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, null, copies);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            // Every field, private ones included, is carried over to the copy here; Unity's
            // Instantiate copies only serialized fields and leaves private unserialized ones at
            // their defaults.
            foreach (KeyValuePair<Object, Object> copy in copies)
                for (Type type = copy.Key.GetType(); copy.Key is Behaviour && type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (type == typeof(MonoBehaviour)) continue;
                        object value = field.GetValue(copy.Key);
                        Object target;
                        if (value is Object && copies.TryGetValue((Object)value, out target)) value = target;
                        field.SetValue(copy.Value, value);
                    }
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject clone = new GameObject(original.name) { tag = original.tag };
            clone.SetActive(original.activeSelf);
            clone.transform.parent = parent;
            clone.transform.CopyFrom(original.transform);
            copies[original] = clone;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(component.GetType());
                clone.Attach(copy);
                copies[component] = copy;
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, clone.transform, copies);
            return clone;
        }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        internal static void RequestLoad(int index) { pendingLoad = index; }

        static void Clear()
        {
            foreach (GameObject g in Scene) End(g);
            Scene = new List<GameObject>();
            routines = new List<Routine>();
            destroys = new List<KeyValuePair<Object, double>>();
            contacts = new HashSet<long>();
        }

        /// <summary>Ends every object of the old scene and builds the new one.</summary>
        static void LoadPending()
        {
            if (pendingLoad < 0) return;
            int index = pendingLoad;
            pendingLoad = -1;
            Clear();
            Application.loadedLevel = index;
            SceneName = scenes[index].Key;
            scenes[index].Value();
        }
    }
}
