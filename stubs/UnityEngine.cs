// Stand-in for Unity's player (UnityEngine): game objects, components, transforms, prefab cloning, the player loop
// with coroutines and sphere triggers, time, random, the application and the screen. No renderer, no physics engine:
// Player.Frame runs one frame as Unity's player would, Player.Reset empties the scene for a new start.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Clones a hierarchy as Unity does for prefabs: fields that point into the original point into the copy.
        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            foreach (GameObject g in original.Tree())
            {
                foreach (Component c in g.components)
                {
                    copies[c] = (Object)c.MemberwiseClone();
                }
                // The copy keeps the original's name unchanged, whereas Unity appends "(Clone)" to
                // the clone's name.
                GameObject copy = (GameObject)g.MemberwiseClone();
                copy.components = g.components.Select(c => (Component)copies[c]).ToList();
                // Clones join the scene list and get Awake only in the next Player.Frame, whereas
                // Unity runs Awake inside Instantiate for an active clone.
                Player.scene.Add(copy);
                copies[g] = copy;
            }
            foreach (Object copy in copies.Values)
            {
                for (System.Type type = copy.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object mapped;
                        if (field.GetValue(copy) is Object value && copies.TryGetValue(value, out mapped))
                        {
                            field.SetValue(copy, mapped);
                        }
                    }
                }
            }
            GameObject clone = (GameObject)copies[original];
            clone.transform.parent = null;
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject is accepted here, and it is removed at the end of the frame;
            // Unity's Destroy also takes a single component.
            Player.doomed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, destroyed;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.scene.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // As in Unity, the coroutines of a deactivated object end.
        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike in Unity.
            active = value;
            Player.routines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Player.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal List<GameObject> Tree()
        {
            List<GameObject> tree = new List<GameObject> { this };
            foreach (GameObject child in Player.scene.Where(g => g.transform.parent == transform).ToList())
            {
                tree.AddRange(child.Tree());
            }
            return tree;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public new string name { get { return gameObject.name; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent { get; internal set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Only the parent's position is added, whereas Unity also applies the parent's
            // rotation and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = parent == null ? Vector3.one : parent.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent = p;
            position = world;
        }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Step())
            {
                Player.routines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            Player.routines.Remove(coroutine);
        }
    }

    public class RequireComponent : System.Attribute
    {
        public RequireComponent(System.Type type)
        {
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;
        internal int frame;

        internal bool Step()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            // Any yield other than WaitForSeconds, including a started Coroutine, waits one frame
            // here, whereas Unity waits for a yielded coroutine to finish.
            WaitForSeconds w = routine.Current as WaitForSeconds;
            wait = w == null ? 0f : w.seconds;
            frame = Player.frameCount;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Player
    {
        internal static List<GameObject> scene = new List<GameObject>(), doomed = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static int frameCount;
        static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // One frame: Awake for all, then Start for all, Update, coroutines, triggers, then what Destroy marked goes.
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            MonoBehaviour[] loaded = Running();
            // Only enabled behaviours on active objects get Awake here, whereas Unity runs Awake
            // on an active object even when the script is disabled.
            foreach (MonoBehaviour b in loaded.Where(b => awoken.Add(b)))
            {
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in loaded.Where(b => started.Add(b)))
            {
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Running().Where(b => started.Contains(b)))
            {
                Send(b, "Update");
            }
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.frame < frameCount && routines.Contains(c) && (c.wait -= Time.deltaTime) <= 0f && !c.Step())
                {
                    routines.Remove(c);
                }
            }
            // Triggers come after Update and coroutines here, whereas Unity sends OnTriggerEnter
            // from its physics step, before Update.
            Triggers();
            foreach (GameObject g in doomed.SelectMany(g => g.Tree()).ToList())
            {
                g.destroyed = true;
                scene.Remove(g);
            }
            doomed.Clear();
            routines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        public static void Reset()
        {
            scene.ForEach(g => g.destroyed = true);
            scene.Clear();
            doomed.Clear();
            routines.Clear();
            awoken.Clear();
            started.Clear();
            touching.Clear();
            frameCount = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
        }

        static MonoBehaviour[] Running()
        {
            return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
        }

        static float Largest(Vector3 scale)
        {
            return System.Math.Max(scale.x, System.Math.Max(scale.y, scale.z));
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        // Two spheres that overlap now and did not the frame before send OnTriggerEnter to both objects.
        static void Triggers()
        {
            // Only spheres are tested, and any two enabled ones fire, whereas Unity also needs a
            // trigger collider and a Rigidbody.
            List<SphereCollider> colliders = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<SphereCollider>().Where(c => c.enabled).ToList();
            Vector3[] centres = colliders.Select(c => c.transform.position).ToArray();
            float[] radii = colliders.Select(c => c.radius * Largest(c.transform.lossyScale)).ToArray();
            HashSet<(Collider, Collider)> before = touching;
            touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; ++i)
            {
                for (int j = i + 1; j < colliders.Count; ++j)
                {
                    if ((centres[i] - centres[j]).sqrMagnitude < (radii[i] + radii[j]) * (radii[i] + radii[j]))
                    {
                        touching.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching.Where(pair => !before.Contains(pair)).ToList())
            {
                a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, "OnTriggerEnter", b));
                b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, "OnTriggerEnter", a));
            }
        }
    }

    public class Collider : Behaviour
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    // Clips are art: every state lasts one placeholder length.
    public class Animator : Behaviour
    {
        public float speed = 1f;

        /// <summary>
        /// Play ignores its state name here, whereas Unity's Animator switches to that state.
        /// </summary>
        public void Play(string stateName)
        {
        }

        public void Update(float deltaTime)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }
    }

    public struct AnimatorStateInfo
    {
        public float length { get { return 1f; } }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    // The speaker: a sound played is its clip's name printed.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("Sound: " + clip.name);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
        public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// NextDouble never returns 1, so the range is [0, 1), whereas Unity's Random.value can
        /// return 1.
        /// </summary>
        public static float value { get { return (float)random.NextDouble(); } }

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }
    }

    public static class Mathf
    {
        public static int Max(int a, int b)
        {
            return System.Math.Max(a, b);
        }

        public static int RoundToInt(float f)
        {
            return (int)System.Math.Round(f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public enum SystemLanguage
    {
        Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Italian, Japanese, Korean,
        Portuguese, Romanian, Russian, Spanish, Turkish, Vietnamese, Unknown
    }

    public static class Application
    {
        public static bool isEditor;
        public static SystemLanguage systemLanguage = MachineLanguage();
        public static int targetFrameRate = -1;
        public static string persistentDataPath = ".";

        public static void OpenURL(string url)
        {
            Debug.Log("Opens " + url);
        }

        // The machine's UI culture, as "Chinese (Simplified)" gives ChineseSimplified.
        static SystemLanguage MachineLanguage()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            if (!culture.IsNeutralCulture)
            {
                culture = culture.Parent;
            }
            SystemLanguage language;
            return System.Enum.TryParse(new string(culture.EnglishName.Where(char.IsLetter).ToArray()), out language) ? language : SystemLanguage.Unknown;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size stays fixed at 1080 by 1920 until SetResolution is called, whereas Unity
        /// reports the device's screen.
        /// </summary>
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
