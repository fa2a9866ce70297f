// Stand-in for the game engine's data and device side: PlayerPrefs kept in a file, Resources
// read from the Resources/ folder beside the program (text assets hold the file's bytes; art is
// a blank placeholder named after its path), asset bundles and WWW (HTTP through .NET's own
// client), Screen, SystemInfo, Handheld, and GUI/GUILayout with no output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
    }

    public class Texture : Object { public int width; public int height; }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        /// <summary>A blank image has no pixels to encode: the bytes are empty.</summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
    }
    public class Material : Object
    {
        public Material() { }
        public Material(string name) { this.name = name; }
        public Texture mainTexture { get; set; }
        public Color color = Color.white;
    }
    /// <summary>
    /// Every clip lasts one second unless a script sets length, whereas Unity reads a clip's length
    /// from its audio data and offers no way to set it.
    /// </summary>
    public class AudioClip : Object { public float length = 1f; }
    public class AnimationClip : Object { public float length = 1f; public WrapMode wrapMode; }

    internal static class Placeholder
    {
        /// <summary>A blank asset of the asked type, named after its path.</summary>
        internal static Object Make(string path, Type type)
        {
            if (type == null || type == typeof(Object) || type == typeof(Texture)) type = typeof(Texture2D);
            Object o;
            if (type == typeof(GameObject)) { var go = new GameObject(path); EngineHost.Unregister(go); go.active = false; o = go; }
            else if (typeof(Component).IsAssignableFrom(type)) { var go = new GameObject(path); EngineHost.Unregister(go); go.active = false; o = go.AddComponent(type); }
            else o = (Object)Activator.CreateInstance(type, true);
            o.name = path;
            return o;
        }
    }

    public static class Resources
    {
        /// <summary>The Resources/ folder beside the program (setting RESOURCES_PATH overrides it).</summary>
        public static string RootPath { get { return Environment.GetEnvironmentVariable("RESOURCES_PATH") ?? Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        static string FileFor(string path)
        {
            string dir = Path.Combine(RootPath, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(path);
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == stem).OrderBy(f => f).FirstOrDefault();
        }

        public static Object Load(string path) { return Load(path, null); }
        /// <summary>A text asset holds the file's bytes (null when no file has that path); any other asset is a blank placeholder.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == null)
            {
                string file = FileFor(path);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                if (systemTypeInstance != null) return null;
            }
            // A path with no file still yields a placeholder for any type other than TextAsset,
            // whereas Unity's Resources.Load returns null when nothing is found.
            return Placeholder.Make(path, systemTypeInstance);
        }
        /// <summary>One asset for each file in the folder, named after its file.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(RootPath, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).OrderBy(f => f).Select(f =>
            {
                Object o = Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), systemTypeInstance);
                o.name = Path.GetFileNameWithoutExtension(f);
                return o;
            }).ToArray();
        }
        /// <summary>
        /// Nothing is unloaded and the operation comes back already finished, whereas Unity frees
        /// unreferenced assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }

    /// <summary>A downloaded bundle: every asset asked for is a blank placeholder of that name.</summary>
    public class AssetBundle : Object
    {
        internal byte[] data;
        /// <summary>
        /// A name the bundle does not hold also gets a placeholder, whereas Unity returns null for
        /// it.
        /// </summary>
        public Object Load(string name, Type type) { return Placeholder.Make(name, type); }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); } }
    }

    /// <summary>HTTP through .NET's own client (file:// read from disk); done when the reply is in.</summary>
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<byte[]> m_task;
        readonly bool m_bundle;
        AssetBundle m_assetBundle;
        public string url { get; }

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }
        public WWW(string url, byte[] postData) : this(url, postData, false) { }
        WWW(string url, byte[] postData, bool bundle, string cacheFile = null)
        {
            this.url = url;
            m_bundle = bundle;
            m_task = cacheFile == null ? Fetch(url, postData) : FetchCached(url, cacheFile);
        }
        static async Task<byte[]> FetchCached(string url, string cacheFile)
        {
            if (File.Exists(cacheFile)) return await File.ReadAllBytesAsync(cacheFile);
            byte[] body = await Fetch(url, null);
            Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
            await File.WriteAllBytesAsync(cacheFile, body);
            return body;
        }
        static async Task<byte[]> Fetch(string url, byte[] postData)
        {
            if (url.StartsWith("file://")) return await File.ReadAllBytesAsync(new Uri(url).LocalPath);
            HttpResponseMessage r;
            if (postData == null) r = await s_http.GetAsync(url);
            else
            {
                var content = new ByteArrayContent(postData);
                content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                r = await s_http.PostAsync(url, content);
            }
            byte[] body = await r.Content.ReadAsByteArrayAsync();
            if (!r.IsSuccessStatusCode) throw new HttpRequestException((int)r.StatusCode + " " + r.ReasonPhrase);
            return body;
        }

        /// <summary>Kept under EngineHost.DataPath/Cache once downloaded: the same url and version load from there, with no network.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, null, true, Path.Combine(EngineHost.DataPath, "Cache", Uri.EscapeDataString(url) + "." + version)); }

        public bool isDone { get { return m_task.IsCompleted; } }
        /// <summary>
        /// Only ever 0 or 1, whereas Unity reports the fraction downloaded so far.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error
        {
            get
            {
                if (!m_task.IsCompleted) return null;
                if (m_task.IsFaulted) return m_task.Exception.GetBaseException().Message;
                return m_task.IsCanceled ? "timed out" : null;
            }
        }
        public byte[] bytes { get { return isDone && error == null ? m_task.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_bundle || !isDone || error != null) return null;
                return m_assetBundle ?? (m_assetBundle = new AssetBundle { name = url, data = m_task.Result });
            }
        }
        /// <summary>
        /// Empty, so a running fetch goes on to its end, whereas Unity's Dispose releases the
        /// request.
        /// </summary>
        public void Dispose() { }
    }

    public struct Resolution { public int width; public int height; public int refreshRate; }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    /// <summary>The screen size is a setting: the host sets it with SetResolution.</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 960;
        public static int height { get; private set; } = 640;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        /// <summary>
        /// fullscreen is ignored; width and height change at once, with no display mode switch.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    /// <summary>Plain device values; the host may set deviceModel.</summary>
    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "Stand-in device";
        public static string deviceName { get { return Environment.MachineName; } }
        /// <summary>
        /// A fixed value here, as are the graphics and feature values below, whereas Unity reports
        /// the running device's own.
        /// </summary>
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string deviceUniqueIdentifier { get; set; } = "standin-0000";
        public static int graphicsDeviceID { get { return 0; } }
        public static string graphicsDeviceName { get { return "none"; } }
        public static string graphicsDeviceVendor { get { return "none"; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static string graphicsDeviceVersion { get { return "none"; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsPixelFillrate { get { return 0; } }
        public static int graphicsShaderLevel { get { return 0; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int supportedRenderTargetCount { get { return 0; } }
        public static bool supportsAccelerometer { get { return false; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsImageEffects { get { return false; } }
        public static bool supportsLocationService { get { return false; } }
        public static bool supportsRenderTextures { get { return false; } }
        public static bool supportsShadows { get { return false; } }
        public static bool supportsVertexPrograms { get { return false; } }
        public static bool supportsVibration { get { return true; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
    }

    public static class Handheld
    {
        /// <summary>How many times the game asked the device to vibrate.</summary>
        public static int vibrateCount { get; internal set; }
        /// <summary>
        /// No device vibrates, whereas Unity's Vibrate makes a handheld buzz.
        /// </summary>
        public static void Vibrate() { vibrateCount++; Debug.Log("[engine] vibrate"); }
    }

    /// <summary>Kept in PlayerPrefs.txt under EngineHost.DataPath, one "key\ttype\tvalue" line each.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string FilePath { get { return Path.Combine(EngineHost.DataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values != null) return s_values;
                string file = FilePath;
                s_values = new Dictionary<string, string>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) s_values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return s_values;
            }
        }
        internal static void Reload() { s_values = null; }
        /// <summary>
        /// Each Set writes the whole file at once, whereas Unity holds changes in memory until Save
        /// or quit.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        static string Get(string key, char type) { return Values.TryGetValue(key, out string v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null; }

        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v != null ? int.Parse(v) : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static void Save()
        {
            Directory.CreateDirectory(EngineHost.DataPath);
            File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
        }
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8 }
    public class Event
    {
        public EventType type { get; internal set; } = EventType.Repaint;
        /// <summary>
        /// Always a Repaint event here, whereas Unity sets current to the event being handled in
        /// each OnGUI call.
        /// </summary>
        public static Event current { get; internal set; } = new Event();
    }

    public sealed class GUILayoutOption { internal GUILayoutOption() { } }

    /// <summary>Draws nothing. A button that the host pressed with Press answers true once.</summary>
    public static class GUI
    {
        static readonly HashSet<string> s_pressed = new HashSet<string>();
        /// <summary>Stand-in only: the next GUI.Button with this text reports a click.</summary>
        public static void Press(string text) { s_pressed.Add(text); }
        public static bool Button(Rect position, string text) { return s_pressed.Remove(text); }
    }
    public static class GUILayout
    {
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        /// <summary>
        /// Gives back the text unchanged because no keys reach it, whereas Unity returns the string
        /// as the user edited it.
        /// </summary>
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
    }
}
