// Stand-in for the Unity engine, which can't run here: only the members that the game calls, and
// Engine, through which the host lays out the scene, runs the frames and reloads the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The scene's objects; registered prefabs are not among them.
        public static List<GameObject> objects = new List<GameObject>();
        // Lays out the scene; SceneManager.LoadScene runs it again.
        public static Action scene;
        internal static bool reload;
        static HashSet<(MonoBehaviour, Collider)> inside = new HashSet<(MonoBehaviour, Collider)>();

        public static void Load()
        {
            foreach (GameObject o in objects.ToArray()) Object.Destroy(o);
            scene();
        }

        public static void Frame()
        {
            foreach (MonoBehaviour b in Live(false)) { b.started = true; b.Send("Start"); }
            foreach (MonoBehaviour b in Live(true)) b.Send("FixedUpdate");
            // A trigger: the ball's position enters an enabled collider's box.
            Collider[] colliders = objects.SelectMany(o => o.components).OfType<Collider>().ToArray();
            foreach (MonoBehaviour b in Live(true).Where(b => b.Find("OnTriggerEnter") != null))
            {
                foreach (Collider c in colliders)
                {
                    // Only the behaviour's position is tested, so its object needs no collider of
                    // its own; Unity sends OnTriggerEnter only between two colliders, one of them
                    // with a rigidbody.
                    bool enters = b.isActiveAndEnabled && c.enabled && c.gameObject.active && c.Contains(b.transform.position);
                    if (!enters) inside.Remove((b, c));
                    else if (inside.Add((b, c))) b.Send("OnTriggerEnter", c);
                }
            }
            foreach (MonoBehaviour b in Live(true)) b.Send("Update");
            foreach (MonoBehaviour b in Live(true))
            {
                foreach (IEnumerator r in b.routines.ToArray()) if (b.isActiveAndEnabled && !r.MoveNext()) b.routines.Remove(r);
            }
            foreach (MonoBehaviour b in Live(true)) b.Send("LateUpdate");
            Input.mouseDown = false;
            Input.mouseX = 0;
            if (reload) { reload = false; Load(); }
        }

        static IEnumerable<MonoBehaviour> Live(bool started) =>
            objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.started == started).ToArray().Where(b => b.isActiveAndEnabled);
    }

    public class Object
    {
        // A clone of the prefab with its children and components.
        public static GameObject Instantiate(GameObject original)
        {
            // The clone's behaviours get no Awake here, where Unity's Instantiate sends it to
            // those of an active clone.
            GameObject clone = new GameObject();
            clone.self = original.self;
            clone.transform.position = original.transform.position;
            clone.transform.eulerAngles = original.transform.eulerAngles;
            clone.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (Transform child in original.transform.children) Instantiate(child.gameObject).transform.parent = clone.transform;
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Takes effect at once: the object leaves Engine.objects and reads inactive straight
            // away, where Unity destroys at the end of the frame; a component, which Unity
            // accepts, fails this cast.
            GameObject o = (GameObject)obj;
            o.destroyed = true;
            Engine.objects.Remove(o);
            o.transform.parent = null;
            foreach (Transform child in o.transform.children.ToArray()) Destroy(child.gameObject);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool self = true, destroyed;
        public Transform transform { get; }
        public GameObject()
        {
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }
        // Active with its parents.
        public bool active => self && !destroyed && (transform.parent == null || transform.parent.gameObject.active);
        public void SetActive(bool value) => self = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && active) b.Send("Awake");
            return c;
        }
        internal void Unlist()
        {
            Engine.objects.Remove(this);
            foreach (Transform child in transform.children) child.gameObject.Unlist();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.active;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<IEnumerator> routines = new List<IEnumerator>();
        // Runs to its first yield now, then a step each frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(routine);
        }
        // Unity's messages reach private methods too.
        internal MethodInfo Find(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        internal void Send(string message, params object[] args) => Find(message)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    // Turning about the vertical axis is all the game uses; a parent's scale is not passed on.
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        float localYaw;
        public Vector3 localScale = new Vector3(1, 1, 1);
        float yaw => localYaw + (parentTransform == null ? 0 : parentTransform.yaw);
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.yaw);
            set => localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.yaw);
        }
        public Vector3 eulerAngles
        {
            get => new Vector3(0, yaw, 0);
            set => localYaw = value.y - (parentTransform == null ? 0 : parentTransform.yaw);
        }
        // Keeps the world position and rotation, as in Unity.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position, e = eulerAngles;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                eulerAngles = e;
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        // Clockwise seen from above, as Unity turns about y.
        internal static Vector3 Turn(Vector3 v, float degrees)
        {
            float r = degrees * MathF.PI / 180, c = MathF.Cos(r), s = MathF.Sin(r);
            return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        // The shape is the box of this transform: its position, rotation and scale.
        public bool Contains(Vector3 point)
        {
            Vector3 d = Transform.Turn(point - transform.position, -transform.eulerAngles.y), s = transform.localScale;
            return Math.Abs(d.x) <= s.x / 2 && Math.Abs(d.y) <= s.y / 2 && Math.Abs(d.z) <= s.z / 2;
        }
    }

    public class MeshCollider : Collider { }

    public class MeshRenderer : Component
    {
        Material[] shared = { new Material() };
        bool own;
        public Material[] materials { get => shared; set { shared = value; own = false; } }
        // The first read gives this renderer its own copy.
        public Material material
        {
            get
            {
                if (!own) { shared = (Material[])shared.Clone(); shared[0] = new Material { color = shared[0].color }; own = true; }
                return shared[0];
            }
        }
    }

    public class Material : Object { public Color color = new Color(1, 1, 1, 1); }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text; }

    /// <summary>
    /// Play does nothing here; in Unity it starts the emission.
    /// </summary>
    public class ParticleSystem : Component { public void Play() { } }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// These play no sound, unlike Unity's AudioSource.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void Play() { }
        public void Stop() { }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
        public static Color operator /(Color x, float d) => new Color(x.r / d, x.g / d, x.b / d, x.a / d);
    }

    /// <summary>
    /// Fixed at 0.02 seconds a frame, where Unity measures each frame's real time.
    /// </summary>
    public static class Time { public static float deltaTime = 0.02f; }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // Set by the host for one frame.
    public static class Input
    {
        public static bool mouseDown;
        public static float mouseX;
        /// <summary>
        /// The button number and the axis name are ignored; Unity keeps a state for each button and
        /// axis.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => mouseDown;
        public static float GetAxis(string axisName) => mouseX;
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        // The host's prefabs leave the scene: they are only cloned from.
        public static void Add(string path, GameObject prefab)
        {
            assets[path] = prefab;
            prefab.Unlist();
        }
        // A registered prefab, a text shipped in Resources/, or a blank placeholder for the missing art.
        public static T Load<T>(string path) where T : Object, new()
        {
            if (assets.TryGetValue(path, out Object asset)) return (T)asset;
            // For a path it can't find Unity's Resources.Load gives null; this gives a new blank
            // object, and a missing text file throws.
            T blank = new T();
            if (blank is TextAsset text) text.text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt"));
            return blank;
        }
    }

    // Kept in a file beside the program, so values survive to the next run.
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> Read() => File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> all = Read();
            all[key] = value;
            File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value));
        }
        public static void DeleteAll() => File.Delete(file);
    }
}

namespace UnityEngine.SceneManagement
{
    // Reloads the scene at the end of the frame.
    public static class SceneManager { public static void LoadScene(int sceneBuildIndex) => Engine.reload = true; }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public bool raycastTarget = true;
    }
    public class Text : Behaviour { public string text; }
    public class Button : Behaviour { public Events.UnityEvent onClick = new Events.UnityEvent(); }
}
