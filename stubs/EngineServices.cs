// Stand-in for the Unity engine (UnityEngine): time, input, preferences, application and scene
// loading, and plain state for what has no renderer, sound or screen here (cameras, lights,
// audio, UI, gizmos). Written from the game scripts' calls, not from Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Minimal imitation of the engine, driven by EngineHost: the host sets time and feeds input,
    /// and it carries out the scene loads and quits that game scripts request through these
    /// classes.
    /// </summary>
    public static class Time
    {
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float time { get { return EngineHost.time; } }
    }

    // Fed by the host: a pressed button is down for the next frame only; a held one until released.
    public static class Input
    {
        static readonly HashSet<string> down = new HashSet<string>(), held = new HashSet<string>();
        static readonly HashSet<string> releaseAfterFrame = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        internal static void Press(string name) { Hold(name); releaseAfterFrame.Add(name); }
        internal static void Hold(string name) { down.Add(name); held.Add(name); }
        internal static void Release(string name) { held.Remove(name); }

        internal static void NextFrame()
        {
            down.Clear();
            foreach (string name in releaseAfterFrame) Release(name);
            releaseAfterFrame.Clear();
        }

        internal static void Clear()
        {
            down.Clear(); held.Clear(); releaseAfterFrame.Clear(); axes.Clear();
            mousePosition = Vector3.zero;
        }

        /// <summary>
        /// A name that was never fed reads false here, and GetAxis gives 0, unlike Unity, which
        /// throws an ArgumentException for a button or axis that is not set up.
        /// </summary>
        public static bool GetButton(string name) { return held.Contains(name); }
        public static bool GetButtonDown(string name) { return down.Contains(name); }
        public static bool GetKey(string name) { return held.Contains(name); }
        public static bool GetKeyDown(string name) { return down.Contains(name); }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Log(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { EngineHost.Log("Error: " + message); }
        public static void LogException(Exception e) { EngineHost.Log("Exception: " + e); }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Save does nothing in this stub, while Unity writes the preferences to disk so they
        /// outlast the run.
        /// </summary>
        public static void Save() { }
    }

    public static class Application
    {
        public static string loadedLevelName { get { return EngineHost.loadedScene; } }
        public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }

        // The level is loaded at the end of the frame; an unknown name is logged and nothing changes.
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineHost.QuitRequested = true;
        }

        // No browser or store here: the address is printed.
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        // No renderer: a blank PNG of the screen's size, written beside the saves as on a phone.
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(persistentDataPath, filename);
            File.WriteAllBytes(path, BlankPng(Screen.width, Screen.height));
            Debug.Log("Screenshot written: " + path);
        }

        static byte[] BlankPng(int width, int height)
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new List<byte>();
            header.AddRange(BigEndian(width));
            header.AddRange(BigEndian(height));
            header.AddRange(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
            s.Write(BigEndian(data.Length), 0, 4);
            s.Write(body, 0, body.Length);
            uint crc = 0xffffffff;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian((int)~crc), 0, 4);
        }
    }

    // Plain state: there is no renderer, sound or screen here.
    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        // The screen's centre is the camera's position; orthographicSize is half the screen's height.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // fieldOfView and orthographic are ignored, so every camera maps points as an
            // orthographic one would, unlike Unity, which projects a perspective camera through
            // its field of view.
            float unit = 2f * orthographicSize / Screen.height;
            return transform.position + transform.right * ((p.x - Screen.width / 2f) * unit)
                + transform.up * ((p.y - Screen.height / 2f) * unit) + transform.forward * p.z;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public float shadowStrength = 1f;
        public Color color = Color.white;
    }

    public static class RenderSettings
    {
        public static float ambientIntensity = 1f;
        public static Color fogColor = Color.gray;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Mesh : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true after Play until code sets it, unlike Unity, where it turns false
        /// once the clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip oneShot) { isPlaying = oneShot != null; }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public static class RectTransformUtility
    {
        // A screen-space canvas: the point relative to the rectangle's position.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // cam is ignored and the result is always true, unlike Unity, which uses the camera
            // for non-overlay canvases and returns false when the point cannot reach the
            // rectangle's plane.
            Vector3 local = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            localPoint = new Vector2(local.x, local.y);
            return true;
        }
    }

    // No scene view: each shape drawn is recorded for the host to show.
    public static class Gizmos
    {
        public class Shape
        {
            public string kind;
            public Color color;
            public Vector3 position;
            public Vector3 scale;
            public override string ToString() { return kind + " color " + color + " at " + position + " scale " + scale; }
        }

        public static Color color = Color.white;
        public static readonly List<Shape> drawn = new List<Shape>();

        static void Add(string kind, Vector3 position, Vector3 scale)
        {
            drawn.Add(new Shape { kind = kind, color = color, position = position, scale = scale });
        }

        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { Add("Mesh", position, scale); }
        public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { Add("WireMesh", position, scale); }
        public static void DrawSphere(Vector3 center, float radius) { Add("Sphere", center, Vector3.one * radius); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute() { }
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineHost.RequestLoad(sceneName); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1f;
        /// <summary>
        /// The setter stores any number as given, unlike Unity's Slider, which clamps value to its
        /// minimum and maximum and raises onValueChanged.
        /// </summary>
        public float value { get; set; }
    }
}
