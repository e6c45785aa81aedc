// Engine stand-in (Unity is not rebuilt): values, settings, prefs, resources, JSON, art, sound and animation state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
        public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##})"); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        /// <summary>
        /// Components are compared exactly, unlike Unity, where colors closer than a tiny tolerance
        /// count as equal.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.Equals(y); }
        public static bool operator !=(Color x, Color y) { return !x.Equals(y); }
        public override bool Equals(object o) { return o is Color c && c.r == r && c.g == g && c.b == b && c.a == a; }
        public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
        public override string ToString() { return FormattableString.Invariant($"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})"); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 size { get { return new Vector2(width, height); } }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
        public static float Clamp(float v, float min, float max) { return Math.Clamp(v, min, max); }
        public static float Clamp01(float v) { return Math.Clamp(v, 0f, 1f); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
    }

    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();
        public static int Range(int min, int max) { return min < max ? Generator.Next(min, max) : min; }
    }

    public static class Debug
    {
        /// <summary>The game runs as a release build.</summary>
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum SystemLanguage { Belarusian = 2, English = 10, French = 14, German = 15, Polish = 27, Russian = 30, Spanish = 34, Ukrainian = 39, Unknown = 42 }

    public static class Application
    {
        /// <summary>A setting: the device's platform.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static string identifier { get; set; } = "com.example.geography";

        /// <summary>A setting: the device's language, by default that of the culture.</summary>
        public static SystemLanguage systemLanguage { get; set; } =
            Enum.TryParse(CultureInfo.CurrentUICulture.Parent.EnglishName, out SystemLanguage l) ? l : SystemLanguage.English;

        /// <summary>A setting: where prefs and files are kept.</summary>
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "geography-quiz");

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public static class Input
    {
        public static bool multiTouchEnabled = true;
    }

    /// <summary>Kept in a file under persistentDataPath, written on each change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values;
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, object> Values
        {
            get
            {
                return _values ?? (_values = File.Exists(FilePath)
                    ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>());
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is long i ? (int)i : defaultValue; }
        /// <summary>
        /// Every set writes the whole file at once, whereas Unity keeps changes in memory until
        /// Save is called or the player quits.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) { Values[key] = (long)value; Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }
    }

    public static class Resources
    {
        /// <summary>The prefabs, built by the host: prefab files are not read.</summary>
        public static Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        private static Dictionary<string, Object> Loaded = new Dictionary<string, Object>();
        private static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)Load(path, typeof(GameObject)))?.GetComponent(type);
            var key = type.Name + ":" + path;
            if (Loaded.TryGetValue(key, out var loaded)) return loaded;
            var folder = Path.GetDirectoryName(Path.Combine(Folder, path));
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            Object result = null;
            if (type == typeof(GameObject) && Prefabs.TryGetValue(path, out var build))
            {
                Engine.Defer++;
                try { result = build(); }
                finally { Engine.Defer--; }
                ((GameObject)result).asset = true;
                ((GameObject)result).transform.Detach();
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type) && file != null)
            {
                result = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), result);
            }
            else if (type == typeof(TextAsset) && file != null) result = new TextAsset { text = File.ReadAllText(file) };
            else if (type == typeof(Sprite)) result = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
            else if (type == typeof(Texture2D)) result = new Texture2D(100, 100);
            else if (type == typeof(AudioClip)) result = new AudioClip();
            if (result != null) result.name = path;
            return Loaded[key] = result;
        }
    }

    /// <summary>Over Newtonsoft.Json: public and [SerializeField] fields, enums as numbers, engine objects by resource path.</summary>
    public static class JsonUtility
    {
        private class Fields : DefaultContractResolver
        {
            /// <summary>
            /// Nested classes are written whether or not they carry [Serializable], which Unity
            /// requires of them.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var result = new List<MemberInfo>();
                for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                    result.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized));
                return result;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                // Readonly fields that pass the filter above are read and written too, whereas
                // Unity's serializer skips readonly fields.
                p.Readable = p.Writable = true;
                if (typeof(Object).IsAssignableFrom(p.PropertyType)) p.Converter = new Asset();
                return p;
            }
        }

        private class Asset : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return true; }
            public override object ReadJson(JsonReader reader, Type type, object existing, JsonSerializer serializer) { return reader.Value is string path ? Resources.Load(path, type) : null; }
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { writer.WriteValue(((Object)value)?.name); }
        }

        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
            { ContractResolver = new Fields(), ObjectCreationHandling = ObjectCreationHandling.Replace };

        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, Settings); }
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, Settings); }
        public static void FromJsonOverwrite(string json, object objectToOverwrite) { JsonConvert.PopulateObject(json, objectToOverwrite, Settings); }
    }

    public class TextAsset : Object { public string text; }
    public class Material : Object { }
    public enum TextureFormat { RGBA32 = 4 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        /// <summary>A real PNG of the blank texture.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new byte[(width * 4 + 1) * height];
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal)) z.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Takes the size of a PNG image.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only a PNG's width and height are taken from its header, and no pixels are kept;
            // Unity also decodes the pixels and accepts JPG data, which gives false here.
            if (data.Length < 24 || data[1] != 'P' || data[12] != 'I') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }

        private static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (var b in body)
            {
                crc ^= b;
                for (var k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            png.Write(BigEndian(data.Length));
            png.Write(body);
            png.Write(BigEndian((int)~crc));
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class AudioClip : Object
    {
        /// <summary>Blank clips last this long.</summary>
        public float length { get { return 10f; } }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// The flag is kept but never acted on, so nothing plays the clip when the object wakes, as
        /// Unity does.
        /// </summary>
        public bool playOnAwake = true;
        private bool _playing;
        private float _played;
        /// <summary>The sounds it has played, for the host to show.</summary>
        public readonly List<AudioClip> OneShots = new List<AudioClip>();

        public bool isPlaying { get { return _playing && clip != null && _played < clip.length; } }
        public void Play() { _playing = true; _played = 0; }
        public void PlayOneShot(AudioClip audioClip) { OneShots.Add(audioClip); }
        internal void Tick() { if (!AudioListener.pause) _played += Time.unscaledDeltaTime; }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();
        public readonly List<string> Triggers = new List<string>();
        /// <summary>
        /// Values are only recorded: no controller runs, so triggers are never consumed and no
        /// state changes, unlike Unity.
        /// </summary>
        public void SetBool(string name, bool value) { Bools[name] = value; }
        public bool GetBool(string name) { return Bools.TryGetValue(name, out var v) && v; }
        public void SetTrigger(string name) { Triggers.Add(name); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Once started it never stops, whereas in Unity a system that does not loop ends when its
        /// particles are done.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Camera : Behaviour { }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// The point is ignored, so any enabled collider answers true, where Unity tests the point
        /// against the shape.
        /// </summary>
        public bool OverlapPoint(Vector2 point) { return enabled; }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // The screen point is copied as it is and true is always returned; Unity projects it
            // onto the rectangle's plane and gives false when it misses.
            worldPoint = screenPoint;
            return true;
        }
    }

    /// <summary>No renderer: immediate-mode GUI draws nothing and takes no clicks.</summary>
    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
    }

    public class GUIStyle
    {
        /// <summary>
        /// The name is ignored; Unity looks the style up in the current GUI skin.
        /// </summary>
        public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
    }
}
