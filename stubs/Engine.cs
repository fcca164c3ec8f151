// Stand-in for the game engine (UnityEngine, .UI, .Events, .SceneManagement): only what the game,
// the host program and the tests call. Scenes are built in code by the host (Player.scenes), frames
// run when the host asks (Player.Frame), and the messages are sent by name as the engine sends them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The host's side: the scenes it can build, the loaded one, and its frames.</summary>
    public static class Player
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        internal static List<GameObject> objects = new List<GameObject>();

        internal static void Load(string name)
        {
            foreach (GameObject obj in objects.Where(o => o.transform.parent == null).ToList())
                obj.Destroy();
            sceneName = name;
            Action build;
            if (scenes.TryGetValue(name, out build))
                build();
        }

        /// <summary>
        /// One frame: OnEnable for what is active since it was built, then Start once (again for
        /// what a Start loads), then Update and OnGUI on what is active in the hierarchy.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            for (bool started = true; started; )
            {
                started = false;
                foreach (MonoBehaviour behaviour in Behaviours())
                    behaviour.Sync();
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabledSent && !b.started))
                {
                    behaviour.started = started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabledSent && b.started))
                behaviour.Send("Update");
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabledSent && b.started))
                behaviour.Send("OnGUI");
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Here the object is destroyed at once, together with its children, and a component passed
        /// in is left in place. Unity also removes a passed component, and destroys at the end of
        /// the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            (obj as GameObject)?.Destroy();
        }

        public static void DestroyImmediate(Object obj)
        {
            Destroy(obj);
        }

        /// <summary>The components of type T on objects active in the hierarchy.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Player.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            Player.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            return Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// Here Awake is sent as soon as the component is added, even under an inactive object.
        /// Unity holds Awake back until the object first becomes active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Sync();
        }

        /// <summary>Sends OnEnable or OnDisable where this object's subtree changed.</summary>
        internal void Sync()
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Sync();
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Sync();
        }

        internal void Destroy()
        {
            destroyed = true;
            Sync();
            transform.SetParent(null);
            Player.objects.Remove(this);
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Destroy();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>Position without rotation or scale of the parents: position is the parent's plus the local one.</summary>
    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Here the local position is kept, so the world position moves with the new parent.
        /// Unity's SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>Turns about y so that +Z faces the target: 0 toward +Z, 90 toward +X.</summary>
        public void LookAt(Transform target)
        {
            Vector3 delta = target.position - position;
            eulerAngles = new Vector3(eulerAngles.x, (Mathf.Atan2(delta.x, delta.z) * Mathf.Rad2Deg + 360f) % 360f, eulerAngles.z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool enabledSent;
        internal bool started;

        /// <summary>No coroutines run here.</summary>
        public void StopAllCoroutines()
        {
        }

        internal void Sync()
        {
            bool active = gameObject.activeInHierarchy;
            if (active != enabledSent)
            {
                enabledSent = active;
                Send(active ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>Calls the message's method, private ones and those of base classes included.</summary>
        internal void Send(string message)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 here, while Unity reports the real screen size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class GUI
    {
        /// <summary>The label of the button the host clicks; Button answers true for it once.</summary>
        public static string clicked;

        public static bool Button(Rect position, string text)
        {
            if (clicked != text)
                return false;
            clicked = null;
            return true;
        }
    }

    /// <summary>Both set by the host.</summary>
    public static class Application
    {
        public static bool isMobilePlatform;
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ParkingGame");
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Reads Resources/NAME.* beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // Here any type other than TextAsset gives null, and a missing Resources folder
            // throws. Unity loads an asset of the requested type and gives null when none is
            // found.
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { text = File.ReadAllText(file) } as T;
        }
    }

    public class Sprite : Object
    {
    }

    public class Rigidbody : Component
    {
        public float drag;
        public RigidbodyConstraints constraints;
    }

    public enum RigidbodyConstraints
    {
        None
    }

    /// <summary>Plays no clip time: it only knows which clip plays.</summary>
    public class Animation : Component
    {
        string playing;

        public bool isPlaying { get { return playing != null; } }

        public void Play(string animation)
        {
            playing = animation;
        }

        /// <summary>
        /// Here any playing clip stops whatever name is given, and Rewind and Sample below do
        /// nothing. Unity's Stop acts only on the named clip.
        /// </summary>
        public void Stop(string animation)
        {
            playing = null;
        }

        public void Rewind(string animation)
        {
        }

        public void Sample()
        {
        }
    }

    public class Animator : Component
    {
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class EllipsoidParticleEmitter : Component
    {
        public float minSize;
        public float maxSize;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys the scene's objects and builds the named one (an unknown name leaves it empty).</summary>
        public static void LoadScene(string sceneName)
        {
            // Here the scene is swapped at once, while Unity's LoadScene completes on the next
            // frame.
            Player.Load(sceneName);
        }
    }
}
