// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which can't run here:
// not Unity, only the members the game's scripts call and the few that the example needs to build scenes,
// run frames and hand in touches and physics messages. No physics, rendering or sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => o is not null && !o.destroyed;
        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t = 0)
        {
            // With no delay the object goes at once, where Unity removes it at the end of the
            // frame.
            if (t > 0) Engine.due.Add((obj, Time.time + t));
            else Engine.Remove(obj);
        }
        public static void DestroyObject(Object obj) => Destroy(obj);
        /// <summary>
        /// Only a GameObject is accepted: a component throws on the cast, where Unity keeps the
        /// component's whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static Object[] FindObjectsOfType(Type type) =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        // The placeholders that Resources.Load answers have no components: the clone copies name and tag.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only Awake is called on activation; unlike Unity, neither OnEnable nor OnDisable is
            // ever sent.
            if (value) Engine.Awake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() where T : class =>
            !activeInHierarchy ? null : GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        // How the example or a test says the physics' part: OnTriggerEnter2D, OnTriggerExit2D, OnCollisionEnter2D.
        public void SendMessage(string methodName, object value)
        {
            // A message no behaviour has is dropped silently, where Unity's default SendMessage
            // logs an error.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) Engine.Call(behaviour, methodName, value);
        }

        /// <summary>
        /// Matches the whole name only, unlike Unity, where a name with / is read as a path.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        /// <summary>
        /// A yield of anything but WaitForSeconds is due at once, so a routine started in Start or
        /// Update steps again later in the same frame, where Unity waits for the next frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Keeps the local position, as SetParent(parent, false).
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            // A null parent throws here, where Unity makes the object a root.
            newParent.children.Add(this);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }
    public class BoxCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public float angularDrag = 0.05f;
    }

    public struct JointSuspension2D
    {
        public float angle, dampingRatio, frequency;
    }

    public class WheelJoint2D : Behaviour
    {
        public JointSuspension2D suspension;
    }

    // A blank clip: a length is all it has.
    public class AudioClip : Object
    {
        public float length = 1;
    }

    // Records what it plays; a clip that doesn't loop ends after its length of game time.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute, loop;
        bool playing;
        float startedAt;
        public bool isPlaying => playing && (loop || Time.time < startedAt + clip.length);
        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        // As in Unity, nearly the same point is equal.
        public static bool operator ==(Vector2 a, Vector2 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 1e-10f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    // Keeps its Euler angles.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Keeps its ints in a file, so that a second start remembers them.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string file = Environment.GetEnvironmentVariable("TAXI_PREFS") ?? "playerprefs.txt";

        // The file: the setting TAXI_PREFS, else playerprefs.txt in the working folder.
        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }
        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var value) ? value : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Each SetInt writes the whole file at once, where Unity writes prefs to disk only on
            // Save or quit.
            Save();
        }
        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Resources
    {
        // Prefabs and art are engine assets that the repository doesn't hold: a blank placeholder named after the asset.
        public static Object Load(string path)
        {
            // Any path gives an object, even one Unity would answer with null.
            var placeholder = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            Engine.objects.Remove(placeholder);
            return placeholder;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Prints the URL instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    // The pointer: the example sets where it is and whether it is held down.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool held;
        static bool heldBefore;
        /// <summary>
        /// The button number is ignored: every button reads the one held flag.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => held && !heldBefore;
        public static bool GetMouseButtonUp(int button) => !held && heldBefore;
        internal static void EndFrame() => heldBefore = held;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
    public class HideInInspector : Attribute { }

    // The stand-in's own part: the live objects, the frame loop, coroutines and Destroys that are due.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> due = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        internal static bool loading;

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        // One frame: a fixed 0.02 s step scaled by Time.timeScale.
        public static void Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            if (Time.timeScale > 0) foreach (var b in Behaviours()) Call(b, "FixedUpdate");
            // LateUpdate and OnDestroy are never called, and FixedUpdate runs exactly once per
            // frame, unlike Unity.
            foreach (var b in Behaviours()) Call(b, "Update");
            foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
            {
                routines.Remove(r);
                if (r.owner != null && r.owner.gameObject.activeInHierarchy) Step(r.owner, r.routine);
            }
            foreach (var d in due.Where(d => d.at <= Time.time).ToList())
            {
                due.Remove(d);
                Remove(d.obj);
            }
            Input.EndFrame();
        }

        // A new run of the game: every object removed, time and scene as at launch.
        public static void Reset()
        {
            foreach (var o in objects.ToList()) Remove(o);
            routines.Clear();
            due.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            SceneManager.active = default;
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        // A message method, found by name, private ones too. As in Unity, an error is logged and the frame goes on.
        internal static void Call(MonoBehaviour behaviour, string method, object value = null)
        {
            var m = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || behaviour.destroyed) return;
            try { m.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null); }
            catch (Exception e) { Debug.Log(e); }
        }

        // Awake, once, for each behaviour of an object that is now active, and of its active children.
        internal static void Awake(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var child in go.transform.children.ToList()) Awake(child.gameObject);
        }

        internal static void Remove(Object obj)
        {
            if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)obj;
            foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
        // Its objects, those kept by DontDestroyOnLoad left out.
        public GameObject[] GetRootGameObjects() => Engine.objects.Where(o => o.transform.parent is null && !o.kept).ToArray();
    }

    public static class SceneManager
    {
        internal static Scene active;
        // Set by the program that plays Unity's part: builds the named scene's objects and answers its build index.
        public static Func<string, int> build;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            // The scene changes before LoadScene returns, where Unity finishes the load in the
            // next frame.
            foreach (var o in active.GetRootGameObjects()) Engine.Remove(o);
            bool first = active.name == null;
            Engine.loading = true;
            try { active = new Scene { name = sceneName, buildIndex = build(sceneName) }; }
            finally { Engine.loading = false; }
            foreach (var o in Engine.objects.Where(o => o.transform.parent is null).ToList()) Engine.Awake(o);
            if (!first)
                foreach (var b in Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()) Engine.Call(b, "OnLevelWasLoaded", active.buildIndex);
        }
    }
}
