// Stand-in for Unity's value types and static services (Vector2/3, Rect, Color, Time, Screen, Application,
// QualitySettings, Debug, Input), Resources and the assets it loads (TextAsset, Texture2D, AudioClip).
// Application.systemLanguage comes from this machine's LANG, as a phone's player takes the phone's language.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Time only moves when StandIn.RunFrame adds one 1/60 s step, so all timing here counts
    /// frames. Input reports a touch only in the frame after StandIn.Touch, and only for button 0.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => "(" + x + ", " + y + ")";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 540;
        public static int height { get; set; } = 960;
    }

    public enum SystemLanguage { English, Japanese }

    public static class Application
    {
        public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Assets");
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Escape201");
        public static SystemLanguage systemLanguage { get; set; } = (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;

        // ブラウザの代わりに開くアドレスを書く
        public static void OpenURL(string url) { Console.WriteLine("[open] " + url); }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[log] " + message); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
    }

    public static class Input
    {
        internal static bool s_now, s_next;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_now;
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone => true;
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] m_pixels;
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_pixels = new Color[width * height];
            Array.Fill(m_pixels, Color.white);
        }
        public void SetPixels(Color[] colors) { Array.Copy(colors, m_pixels, m_pixels.Length); }
        public Color[] GetPixels() => (Color[])m_pixels.Clone();
        public void Apply() { }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public AudioClip(string name) { this.name = name; }
    }

    // <dataPath>/Resources/<name>.<拡張子> を読む
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            // Only a TextAsset is made, from the first file whose name matches with any extension,
            // so asking for another asset type gives null even when the file exists, unlike Unity.
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
                    return (T)(Object)new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
            }
            return null;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest { asset = Load<T>(path) };
        }
    }
}
