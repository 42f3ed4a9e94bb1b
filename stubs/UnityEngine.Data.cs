/*
 * Stand-in for the Unity engine: values, assets, preferences and the application's surroundings.
 * There is no renderer: textures stay blank, fonts and sprites carry only their names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Plain value structs, name-only assets and a blank Texture2D serve the UI code, while
    /// PlayerPrefs, Resources, JsonUtility and Application use real files, environment variables
    /// and the network state of the machine the program runs on.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 v, float d)
        {
            return new Vector2(v.x * d, v.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        /// <summary>
        /// Prints as (1,0.5), with no space and only the digits needed, unlike Unity, which prints
        /// a fixed number of decimals with a space.
        /// </summary>
        public override string ToString()
        {
            return "(" + x + "," + y + ")";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f); }
        }

        /// <summary>
        /// Prints up to two decimals with no spaces, as RGBA(1,0.5,0,1), unlike Unity, which prints
        /// three fixed decimals separated by spaces.
        /// </summary>
        public override string ToString()
        {
            return "RGBA(" + r.ToString("0.##") + "," + g.ToString("0.##") + "," + b.ToString("0.##") + "," + a.ToString("0.##") + ")";
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class Font : Object
    {
        public Material material;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public enum TextAnchor
    {
        MiddleCenter = 4
    }

    public class Canvas : Behaviour
    {
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text;
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color color = Color.white;
    }

    public class Texture2D : Object
    {
        readonly int width;
        readonly int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Reads nothing, unlike Unity, which copies the screen's pixels into the texture; Apply
        /// below is empty too.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        /// <summary>A PNG of the texture's size: 8-bit RGBA rows, all blank.</summary>
        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, width);
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            var pixels = new MemoryStream();
            using (var zlib = new ZLibStream(pixels, CompressionLevel.Fastest))
            {
                zlib.Write(new byte[(width * 4 + 1) * height]);
            }
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type + new string('\0', data.Length));
            data.CopyTo(body, 4);
            var number = new byte[4];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(body);
            System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(body));
            png.Write(number);
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/name.json beside the program; null when there is none.</summary>
        public static T Load<T>(string name) where T : TextAsset, new()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json");
            return File.Exists(path) ? new T { name = name, text = File.ReadAllText(path) } : null;
        }
    }

    public static class JsonUtility
    {
        // Unity's serializer reads and writes public fields; one instance keeps the serializer's cache.
        internal static readonly JsonSerializerOptions Fields = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Uses System.Text.Json with fields, so it also reads dictionaries such as those in
        /// PlayerPrefs.Store, which Unity's JsonUtility does not support.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, Fields);
        }
    }

    /// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath, read once and written on each change.</summary>
    public static class PlayerPrefs
    {
        static Store store;

        public class Store
        {
            public Dictionary<string, string> strings = new Dictionary<string, string>();
            public Dictionary<string, int> ints = new Dictionary<string, int>();
        }

        static string Path
        {
            get { return System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Store Load()
        {
            return store ??= File.Exists(Path) ? JsonUtility.FromJson<Store>(File.ReadAllText(Path)) : new Store();
        }

        static void Save(Store changed)
        {
            store = changed;
            File.WriteAllText(Path, JsonSerializer.Serialize(changed, JsonUtility.Fields));
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Load().strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Load().strings[key] = value;
            Save(store);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Load().ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load().ints[key] = value;
            Save(store);
        }

        public static void DeleteAll()
        {
            Save(new Store());
        }
    }

    public enum SystemLanguage
    {
        ChineseSimplified,
        English,
        French,
        Portuguese,
        Spanish,
        Unknown
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        LinuxPlayer
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "riddle-game")).FullName; }
        }

        /// <summary>From LANG, as fr_FR.UTF-8 gives French.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                if (lang.StartsWith("zh_CN"))
                {
                    return SystemLanguage.ChineseSimplified;
                }
                switch (lang.Split('_', '.')[0])
                {
                    case "fr": return SystemLanguage.French;
                    case "en": return SystemLanguage.English;
                    case "pt": return SystemLanguage.Portuguese;
                    case "es": return SystemLanguage.Spanish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// There is no carrier-data value, unlike Unity, so any available network reports
        /// ReachableViaLocalAreaNetwork.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        /// <summary>The desktop player of this system; a test may set another.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer
            : RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;

        /// <summary>There is no browser: the address is printed.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }
}
