// Stand-in for Unity's audio, assets, renderers, logging, storage, GUI and the Android bridge.
// Nothing is drawn and no sound is heard: each sound that starts prints "[audio] <clip name>".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float _length = 1;
        public float length { get { return _length; } }
        /// <summary>A blank clip: lengthSamples / frequency seconds of silence.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, _length = lengthSamples / (float)frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        double startedAt = double.NaN;
        AudioClip playing;

        public bool isPlaying
        {
            get
            {
                if (playing == null || double.IsNaN(startedAt)) return false;
                return loop || EngineHost.time < startedAt + playing.length;
            }
        }
        public void Play()
        {
            playing = clip;
            startedAt = EngineHost.time;
            if (clip != null) EngineHost.Print("[audio] " + clip.name);
        }
        public void Stop() { startedAt = double.NaN; }
        /// <summary>
        /// Only prints and leaves isPlaying unchanged, unlike Unity, where the source reports
        /// playing while the one-shot sounds.
        /// </summary>
        public void PlayOneShot(AudioClip c) { if (c != null) EngineHost.Print("[audio] " + c.name); }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { PlayClipAtPoint(c, position, 1); }
        /// <summary>
        /// The volume is ignored and no temporary object is spawned, unlike Unity, which creates a
        /// GameObject to play the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume)
        {
            if (c != null) EngineHost.Print("[audio] " + c.name);
        }
    }

    public class Texture : Object
    {
        public int width = 64, height = 64;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        Material _material;
        /// <summary>
        /// First access gives a new blank Material, unlike Unity, which returns a copy of the
        /// renderer's shared material.
        /// </summary>
        public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> positions = new List<Vector3>();
        public int positionCount
        {
            get { return positions.Count; }
            set
            {
                while (positions.Count < value) positions.Add(Vector3.zero);
                if (positions.Count > value) positions.RemoveRange(value, positions.Count - value);
            }
        }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Stays true until Stop, unlike Unity, where a non-looping system stops by itself.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Any name is stored, unlike Unity, which warns when the controller has no such parameter.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    }

    /// <summary>Art and sound are missing: clips, textures and sprites are blank placeholders named
    /// after their path; a GameObject is the prefab that the host registered for the path, else null.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>Untyped: the registered prefab, else a blank clip for a path in an audio folder, else a blank texture.</summary>
        public static Object Load(string path)
        {
            if (EngineHost.Prefab(path) != null) return EngineHost.Prefab(path);
            return Load(path, path.IndexOf("audio", StringComparison.OrdinalIgnoreCase) >= 0 ? typeof(AudioClip) : typeof(Texture2D));
        }
        public static Object Load(string path, Type type)
        {
            if (type == typeof(AudioClip)) return AudioClip.Create(path, 44100, 1, 44100, false);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(64, 64) { name = path };
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(64, 64) { name = path }, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
            GameObject prefab = EngineHost.Prefab(path);
            return prefab != null && type.IsInstanceOfType(prefab) ? prefab : null;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and Save does nothing, so they vanish when the process ends,
        /// unlike Unity, which persists them.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Set by the host.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Print(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { EngineHost.Print("[warning] " + message); }
        public static void LogError(object message)
        {
            EngineHost.Errors.Add(message == null ? "Null" : message.ToString());
            EngineHost.Print("[error] " + message);
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        /// <summary>
        /// A seed yields System.Random's sequence, not the one Unity gives for the same seed.
        /// </summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + rng.Next(0, (1 << 24) + 1) / (float)(1 << 24) * (max - min); }
        [Obsolete] public static int RandomRange(int min, int max) { return Range(min, max); }
    }

    public class GUIStyle { }

    public static class GUI
    {
        /// <summary>True in the frame in which the mouse button is released inside the rect
        /// (GUI coordinates: origin top left).</summary>
        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            Vector3 m = Input.mousePosition;
            return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }

    public static class Gizmos
    {
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>No device is behind the bridge: Call prints "[android] method(args)".</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName, params object[] args)
        {
            EngineHost.Print("[android] " + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(className + "." + fieldName);
        }
    }
}
