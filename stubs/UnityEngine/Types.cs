// Stand-in for the Unity engine (not a rebuild): the values, services and components that the game's
// scripts call. Nothing renders or plays sound here; components keep the state the scripts set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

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

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity
        {
            get { return new Quaternion { w = 1 }; }
        }

        /// <summary>Turns to face the direction, yaw then pitch, with no roll.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            double yaw = Math.Atan2(forward.x, forward.z) / 2;
            double pitch = -Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
            return new Quaternion
            {
                x = (float)(Math.Cos(yaw) * Math.Sin(pitch)),
                y = (float)(Math.Sin(yaw) * Math.Cos(pitch)),
                z = (float)(-Math.Sin(yaw) * Math.Sin(pitch)),
                w = (float)(Math.Cos(yaw) * Math.Cos(pitch)),
            };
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

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    /// <summary>Kept in a text file, one "key, kind, value" line each, written on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path = "playerprefs.txt";

        internal static void Open(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(path))
                return;
            foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t')))
                values[line[0]] = line[1] == "i" ? int.Parse(line[2]) : (object)line[2];
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out object value) && value is string s ? s : "";
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        /// <summary>
        /// Only prints "OpenURL: " and the address to the console, while Unity would open the
        /// address in a browser. The tests count these lines.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        /// <summary>
        /// Only sets Engine.HasQuit, and the host keeps running, while Unity closes the player
        /// (outside the editor).
        /// </summary>
        public static void Quit()
        {
            Engine.HasQuit = true;
        }
    }

    public enum RigidbodyConstraints
    {
        None,
        FreezeAll = 126,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
    }

    /// <summary>An axis-aligned box of the given size around the object's position.</summary>
    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            Vector3 gap = transform.position - other.transform.position;
            return Math.Abs(gap.x) * 2 < size.x + other.size.x
                && Math.Abs(gap.y) * 2 < size.y + other.size.y
                && Math.Abs(gap.z) * 2 < size.z + other.size.z;
        }
    }

    /// <summary>Nothing renders here, so the scene says whether a camera sees it.</summary>
    public class Renderer : Component
    {
        /// <summary>
        /// This property can be set here, so a scene or test can mark what a camera sees. In Unity,
        /// Renderer.isVisible is read-only and set by rendering.
        /// </summary>
        public bool isVisible { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }
    }

    public class TerrainData : Object
    {
        public SplatPrototype[] splatPrototypes { get; set; }
    }

    public sealed class SplatPrototype
    {
        public Texture2D texture { get; set; }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored and no pixels are kept, unlike Unity, which allocates a
        /// texture of that size.
        /// </summary>
        public Texture2D(int width, int height)
        {
        }
    }

    public class Material : Object
    {
    }
}
