// Stand-in for the Unity engine (UnityEngine): math, time, input, PlayerPrefs, Resources, media and
// 2D physics holders. Physics is not simulated: the host delivers contacts. Not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public static float Distance(Vector3 a, Vector3 b) { return (float)Math.Sqrt((a - b).sqrMagnitude); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }
    }

    /// <summary>Rotations kept as Euler angles, which is all the scripts use.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
        /// <summary>
        /// Angles are only reduced by the C# remainder, so -90 stays -90, while Unity's eulerAngles
        /// come back between 0 and 360.
        /// </summary>
        public static Quaternion Euler(Vector3 e) { return new Quaternion { eulerAngles = new Vector3(e.x % 360, e.y % 360, e.z % 360) }; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Clamp01(float f) { return Math.Max(0, Math.Min(1, f)); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        /// <summary>Seeds the generator, so that a run can be repeated.</summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// The maximum itself is never returned here, whereas Unity's float Range includes it.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed portrait values that nothing updates here, unlike Unity, where they follow the
        /// window or device.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
    }

    public static class Application
    {
        public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); } }
    }

    /// <summary>Kept in PlayerPrefs.json in the working folder: read at start, written on Save and at quit.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
        }
        static Store store = new Store();
        static string FilePath { get { return Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json"); } }

        internal static void Load()
        {
            store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(store)); }
        public static bool HasKey(string key)
        {
            return store.strings.ContainsKey(key) || store.ints.ContainsKey(key) || store.floats.ContainsKey(key);
        }
        public static void DeleteAll() { store = new Store(); }
        public static string GetString(string key, string defaultValue = "") { return store.strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return store.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return store.floats.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { store.strings[key] = value; }
        public static void SetInt(string key, int value) { store.ints[key] = value; }
        public static void SetFloat(string key, float value) { store.floats[key] = value; }
    }

    /// <summary>Reads Resources/: prefabs from .json, sprites from .png, audio clips from .wav; a missing file gives null.</summary>
    public static class Resources
    {
        static Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root { get { return Path.Combine(Engine.DataFolder, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            string key = type.Name + ":" + file;
            if (cache.TryGetValue(key, out Object o)) return o;
            if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".json"))
                o = new GameObject(Path.GetFileName(path), true) { prefabPath = file + ".json" };
            else if (type.IsAssignableFrom(typeof(Sprite)) && File.Exists(file + ".png"))
                o = new Sprite { name = Path.GetFileName(path) };
            else if (type.IsAssignableFrom(typeof(AudioClip)) && File.Exists(file + ".wav"))
                o = new AudioClip { name = Path.GetFileName(path) };
            if (o != null) cache[key] = o;
            return o;
        }
        public static Object[] LoadAll(string path)
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            // Only .json prefabs are listed, while Unity's LoadAll returns every asset in the
            // folder.
            return Directory.GetFiles(dir, "*.json").OrderBy(f => f)
                .Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)))).ToArray();
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Texture, rect and pivot are ignored; every sprite made here is named Sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = "Sprite" }; }
    }

    /// <summary>Keeps the PNG bytes; width and height come from the PNG header.</summary>
    public class Texture2D : Object
    {
        byte[] png;
        public int width { get; private set; }
        public int height { get; private set; }
        internal Texture2D(byte[] png)
        {
            this.png = png;
            if (png.Length >= 24)
            {
                width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
                height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
            }
        }
        public byte[] EncodeToPNG() { return png; }
    }

    public class AudioClip : Object { }

    /// <summary>A device: a played clip is printed.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("[sound] " + (clip ? clip.name : "none")); }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> Triggers = new List<string>();
        /// <summary>
        /// Triggers are only recorded, and Update does nothing, so no animation state changes as in
        /// Unity.
        /// </summary>
        public void SetTrigger(string name) { Triggers.Add(name); }
        public void Update(float deltaTime) { }
    }

    public class TrailRenderer : Behaviour { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public Vector2 force { get; private set; }
        /// <summary>
        /// Forces only add up in this property and never change velocity, unlike Unity, which
        /// applies them in the physics step.
        /// </summary>
        public void AddForce(Vector2 f) { force = force + f; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }
    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    /// <summary>Labels are kept in Engine.GuiLabels for the host's screen.</summary>
    public static class GUILayout
    {
        public static void BeginArea(Rect area) { }
        public static void Label(string text, GUIStyle style) { Engine.GuiLabels.Add(text); }
        public static void EndArea() { }
    }
}
