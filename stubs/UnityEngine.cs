// Stand-in for the Unity engine (UnityEngine): only the members the code, the example and the
// tests use, under Unity's names. Host.RunFrame and Host.Unload stand for the player loop and a
// scene unload, which Unity does not expose. Nothing is rendered; devices print what they would do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>One frame: Start for behaviours not yet started, then Update for all.</summary>
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            var live = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && b.awoken).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(b => b))
                Call(b, "Update");
        }

        /// <summary>Destroys every object, those kept by DontDestroyOnLoad too.</summary>
        public static void Unload()
        {
            foreach (var go in objects.ToList())
                Object.Destroy(go);
        }

        internal static void Call(MonoBehaviour b, string method)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(b, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
        }

        /// <summary>Awake once, then OnEnable, for an object that has become active and its active children.</summary>
        internal static void Wake(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                Wake(b);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf && child) Wake(child.gameObject);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken && b) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && b) Call(b, "OnEnable");
        }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Takes effect at once and calls neither OnDisable nor OnDestroy; Unity delays destruction
        /// to the end of the frame and calls both.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go)
            {
                go.transform.SetParent(null);
                go.DestroyTree();
            }
            else if (o is Component c)
                c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o) { }

        /// <summary>
        /// Only components are searched, so a GameObject or an asset is never found, unlike Unity.
        /// Results come in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
            Host.objects.Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>Copies the object with its children and components; the copy is awoken if active.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be copied, and rotation is ignored; Unity also copies from a
            // component and applies the rotation.
            GameObject copy = GameObject.CopyTree(original as GameObject);
            copy.name += "(Clone)";
            copy.transform.localPosition = position;
            if (copy.activeSelf) Host.Wake(copy);
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        /// <summary>A Transform, or a RectTransform when one is among the given components.</summary>
        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            Host.objects.Add(this);
            transform = (Transform)Activator.CreateInstance(components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            Attach(transform);
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(t);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating calls no OnDisable, while Unity calls it on each enabled behaviour that
        /// leaves the active hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Host.Wake(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (activeInHierarchy && c is MonoBehaviour b)
                Host.Wake(b);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Objects that are not active are searched too; Unity's parameterless
        /// GetComponentsInChildren and GetComponentInChildren skip them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => Tree().SelectMany(go => go.components).OfType<T>().ToArray();

        internal void DestroyTree()
        {
            foreach (GameObject go in Tree().ToList())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
                Host.objects.Remove(go);
            }
        }

        internal static GameObject CopyTree(GameObject original)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                // MemberwiseClone keeps each field as it is, so a reference to another object of
                // the copied tree still points at the original; Unity's Instantiate points such
                // references at the copies.
                Component cc = c.Copy();
                copy.Attach(cc);
                if (cc is Transform t)
                {
                    t.parent = null;
                    t.children = new List<Transform>();
                    copy.transform = t;
                }
            }
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject).transform.SetParent(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// Parent scale and rotation are not applied, unlike Unity, where the world position goes
        /// through both.
        /// </summary>
        public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            // localPosition is left as it was; Unity's SetParent by default adjusts it so that the
            // world position stays the same.
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; } = Vector2.one;
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        public Vector2 sizeDelta { get; set; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        /// <summary>Runs the enumerator to its end at once; a yielded web request has already completed.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext()) { }
            return new Coroutine();
        }
    }

    public class Coroutine { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var asset = (T)Activator.CreateInstance(typeof(T));
            // Named after the type here; Unity leaves a new instance's name empty.
            asset.name = typeof(T).Name;
            return asset;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    public class HideInInspectorAttribute : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogError(object message) => Log("Error: " + message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception e) => LogError(e);
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Acos(float f) => MathF.Acos(f);
        public static float Floor(float f) => MathF.Floor(f);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>0 to 1, both included.</summary>
        public static float value => random.Next(0, (1 << 24) + 1) / (float)(1 << 24);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        /// <summary>
        /// The entry assembly's name and version here; Unity gives the app's bundle identifier and
        /// version string.
        /// </summary>
        public static string identifier => Assembly.GetEntryAssembly()?.GetName().Name;
        public static string version => Assembly.GetEntryAssembly()?.GetName().Version?.ToString();
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The machine name here, the same for every run on that machine; Unity gives an id string
        /// for the device.
        /// </summary>
        public static string deviceUniqueIdentifier => Environment.MachineName;
        public static string deviceModel => RuntimeInformation.OSArchitecture + " " + Environment.MachineName;
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    public static class WWW
    {
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector4(Vector2 v) => new Vector4(v.x, v.y, 0, 0);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2}, {w:F2})");
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        /// <summary>
        /// Compares all four channels exactly; Unity's Color == treats nearly equal colours as
        /// equal.
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.Equals(y);
        public static bool operator !=(Color x, Color y) => !x.Equals(y);
        public override bool Equals(object o) => o is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    public enum TextureFormat { ARGB32 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.ARGB32, bool mipChain = true)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Nothing is rendered, so there are no pixels to read.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// rect and pivot are dropped; Unity keeps them on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    /// <summary>Keeps the shader property values set on it.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Material source)
        {
            name = source.name;
            properties = new Dictionary<string, object>(source.properties);
        }

        internal Material(string name) { this.name = name; }

        public void SetColor(string property, Color color) => properties[property] = color;
        public void SetVector(string property, Vector4 vector) => properties[property] = vector;
        public void SetFloat(string property, float value) => properties[property] = value;
        public void SetTexture(string property, Texture texture) => properties[property] = texture;
        public Color GetColor(string property) => properties.TryGetValue(property, out object v) ? (Color)v : default;
        public Vector4 GetVector(string property) => properties.TryGetValue(property, out object v) ? (Vector4)v : default;
        public override string ToString() => string.Join(" ", properties.Select(p => p.Key + " " + p.Value).Prepend(name));
    }

    public class Renderer : Component
    {
        Material instance;

        /// <summary>This renderer's own material, made on first use.</summary>
        public Material material
        {
            // A new material named Sprites-Default is made here; Unity copies the shared material
            // and adds (Instance) to its name.
            get => instance ??= new Material("Sprites-Default");
            set => instance = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        public void Render() { }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true from here on; Unity's turns false when the clip ends or the
            // source stops.
            isPlaying = true;
            Console.WriteLine($"AudioSource {name} plays {clip}{(mute ? " (muted)" : "")}");
        }

        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Console.WriteLine(FormattableString.Invariant($"AudioSource {name} plays once {clip} at volume {volumeScale}"));
    }
}
