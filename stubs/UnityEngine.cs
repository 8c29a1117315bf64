// Stand-in for the Unity engine (UnityEngine): the objects, components, maths and services that the game's scripts call,
// behaving as Unity does where the scripts rely on it. The frame loop and scenes are in Engine.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }
        static bool Gone(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public static void Destroy(Object o, float t = 0f) => Engine.Destroy(o, t);
        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).keep = true;
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position, rotation);
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live().SelectMany(g => g.GetComponents<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        public Transform transform;
        public string tag = "Untagged";
        internal bool self = true, keep;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Register(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Engine.Add(this, new T());
        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>
        /// SetActive here only records the flag and calls no script, while Unity at once calls
        /// OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => self = value;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// Any tag string is accepted, and one that no object carries gives null, while Unity
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => up; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 forward => rotation * Vector3.forward;

        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            up?.children.Remove(this);
            up = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
        }

        /// <summary>
        /// Transforms in this stub have no scale, so the world position composes only the parents'
        /// offsets and rotations, while Unity also applies each parent's scale.
        /// </summary>
        public Vector3 position
        {
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }
    }

    public class Behaviour : Component { public bool enabled = true; }
    public class MonoBehaviour : Behaviour { internal bool awoken, started; }
    public class Camera : Behaviour { }
    public class AudioListener : Behaviour { public static float volume = 1; }
    public class Material { public Color color = Color.white; }
    public class MeshRenderer : Component
    {
        Material own;
        public Material material => own ??= new Material();
    }
    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
        /// <summary>
        /// The centre of mass is set to zero here, while Unity recomputes it from the body's
        /// colliders.
        /// </summary>
        public void ResetCenterOfMass() => centerOfMass = Vector3.zero;
    }
    public class Collider : Component { public bool isTrigger; }
    public struct WheelHit { public float forwardSlip, sidewaysSlip; }
    public class WheelCollider : Collider
    {
        public bool isGrounded = true;
        public WheelHit hit;
        /// <summary>
        /// The hit and the grounded answer are just whatever the fields hold, while Unity fills
        /// them from the physics simulation.
        /// </summary>
        public bool GetGroundHit(out WheelHit h) { h = hit; return isGrounded; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            float h = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
        }

        // The cars drive on flat ground, so a look rotation is a turn about the up axis.
        public static Quaternion LookRotation(Vector3 forward) => AngleAxis((float)Math.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, Vector3.up);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public static float Angle(Quaternion a, Quaternion b)
        {
            float d = Math.Min(Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w), 1f);
            return 2f * (float)Math.Acos(d) * Mathf.Rad2Deg;
        }

        public void ToAngleAxis(out float angle, out Vector3 axis)
        {
            angle = 2f * (float)Math.Acos(Mathf.Clamp(w, -1f, 1f)) * Mathf.Rad2Deg;
            axis = new Vector3(x, y, z).normalized;
            if (axis == Vector3.zero) axis = Vector3.right;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color green => new Color(0, 1, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color Lerp(Color x, Color y, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
        public static float Abs(float f) => Math.Abs(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Clamp(float v, float min, float max) => Math.Max(min, Math.Min(max, v));
        public static float Clamp01(float v) => Clamp(v, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float deltaTime => Engine.step * timeScale;
        public static float fixedDeltaTime => Engine.step;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static bool quit;
        /// <summary>
        /// Quit here only sets the flag and prints a line, while a Unity player build exits.
        /// </summary>
        public static void Quit() { quit = true; Console.WriteLine("Application quit"); }
        public static void OpenURL(string url) => Console.WriteLine("Opened " + url);
    }

    public static class QualitySettings
    {
        static int level = 5;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    // Values kept in memory, written to the file on Save and read back on the next run.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(Engine.prefsFile))
                    foreach (string[] p in File.ReadAllLines(Engine.prefsFile).Select(l => l.Split('\t', 3)))
                        values[p[1]] = p[0] == "int" ? int.Parse(p[2]) : p[0] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
                return values;
            }
        }

        internal static void Forget() => values = null;

        /// <summary>
        /// Values reach the file only when Save is called, while Unity also writes PlayerPrefs to
        /// disk when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Engine.prefsFile)));
            File.WriteAllLines(Engine.prefsFile, Values.Select(kv => (kv.Value is int ? "int" : kv.Value is float ? "float" : "string")
                + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";
    }
}
