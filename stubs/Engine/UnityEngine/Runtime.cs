// Stand-in for the Unity engine's services: Time, Input, Camera, Cursor, Screen, Application,
// PlayerPrefs (in memory), Debug (standard error), WWW (real HTTP), textures, materials, renderers
// and colliders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime = 1f / 30;
        public static int frameCount;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public int fingerId;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static int touchCount;
        public static Touch[] touches = new Touch[0];
        static float wheel;
        static bool pinching;

        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Any other axis name gives 0 here, whereas Unity reads axes such as "Horizontal" or
        /// "Mouse X" from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? wheel : 0;

        internal static void SetPointer(Vector3 position, int count)
        {
            Vector2 before = mousePosition;
            mousePosition = position;
            touchCount = count;
            touches = count == 1 ? new[] { new Touch { position = position, deltaPosition = (Vector2)position - before } } : new Touch[0];
        }

        /// <summary>Host: turns the mouse wheel for one frame.</summary>
        public static void Scroll(float delta) => wheel = delta;

        /// <summary>Host: two fingers 1000 pixels apart move apart (positive) or together (negative) by delta pixels, for one frame.</summary>
        public static void Pinch(float delta)
        {
            var c = new Vector2(Screen.width / 2f, Screen.height / 2f);
            float d1 = Math.Max(10, 1000 + delta), move = (d1 - 1000) / 2;
            touches = new[]
            {
                new Touch { fingerId = 0, position = c - new Vector2(d1 / 2, 0), deltaPosition = new Vector2(-move, 0), phase = TouchPhase.Moved },
                new Touch { fingerId = 1, position = c + new Vector2(d1 / 2, 0), deltaPosition = new Vector2(move, 0), phase = TouchPhase.Moved },
            };
            touchCount = 2;
            pinching = true;
        }

        internal static void EndFrame()
        {
            wheel = 0;
            if (pinching) { pinching = false; touchCount = 0; touches = new Touch[0]; }
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public enum CursorMode { Auto, ForceSoftware }
    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static Texture2D current;
        /// <summary>
        /// The hotspot and mode are ignored and nothing is drawn; only the texture is recorded,
        /// unlike Unity, which changes the visible cursor.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) => current = texture;
    }

    public enum SystemLanguage { English, Polish, German, French, Unknown }

    public static class Application
    {
        public static string version = "1.0";
        /// <summary>The system's language, read from the environment's LANG (pl_PL.UTF-8 gives Polish).</summary>
        public static SystemLanguage systemLanguage = (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("pl") ? SystemLanguage.Polish : SystemLanguage.English;
        public static readonly List<string> OpenedURLs = new List<string>();
        /// <summary>Nothing is opened: the address is recorded for the host to print.</summary>
        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Debug.Log("OpenURL: " + url);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal float seconds, until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        /// <summary>
        /// This starts true and nothing ever sets it, so a wait on it ends at once; Unity's
        /// operation reports done only when its work finishes.
        /// </summary>
        public bool isDone = true;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int value) => AddField(fieldName, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>A real HTTP request: GET, or POST of the form's fields. A coroutine that yields it waits until it is done.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
        public bool isDone => task.IsCompleted;
        public string url { get; }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Fetch(form);
        }

        async Task Fetch(WWWForm form)
        {
            try
            {
                HttpResponseMessage r = form == null
                    ? await client.GetAsync(url).ConfigureAwait(false)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                bytes = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }

        internal void Wait() => task.Wait();

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }
    }

    public enum TextureFormat { RGB24, RGBA32, ARGB32 }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public TextureFormat format { get; private set; }
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// mipChain is ignored and format is only recorded, since pixels are always held as Color;
        /// Unity builds mip levels and stores the data in the given format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height; this.format = format;
            pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height) throw new ArgumentException("Texture rectangle is out of bounds");
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = pixels[(y + j) * width + x + i];
            return block;
        }
        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length) throw new ArgumentException("Array size must match the texture");
            pixels = (Color[])colors.Clone();
        }
        /// <summary>
        /// Empty here, so pixel changes are seen at once through GetPixel and the encoder; in
        /// Unity, Apply is needed to upload the changes to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>Rows are kept bottom-up as in Unity; the encoder and decoder work top-down.</summary>
        byte[] Rgb()
        {
            var data = new byte[width * height * 3];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[(height - 1 - y) * width + x];
                    int o = (y * width + x) * 3;
                    data[o] = c.r; data[o + 1] = c.g; data[o + 2] = c.b;
                }
            return data;
        }

        public byte[] EncodeToJPG(int quality = 75)
        {
            using var ms = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WriteJpg(Rgb(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, ms, quality);
            return ms.ToArray();
        }

        public bool LoadImage(byte[] data)
        {
            try
            {
                var img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                width = img.Width; height = img.Height;
                pixels = new Color[width * height];
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        int o = (y * width + x) * 4;
                        pixels[(height - 1 - y) * width + x] = new Color32(img.Data[o], img.Data[o + 1], img.Data[o + 2], img.Data[o + 3]);
                    }
                return true;
            }
            catch (Exception) { return false; }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot argument is dropped, whereas Unity stores it and places the sprite relative to
        /// it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { color = source.color; name = source.name; }
        /// <summary>
        /// Only "_Color" has an effect and every other property name is ignored, unlike Unity,
        /// which sets the named shader property.
        /// </summary>
        public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        /// <summary>
        /// At most one material is held; setting the array keeps its first element only, whereas a
        /// Unity renderer keeps one material per sub-mesh.
        /// </summary>
        public Material[] materials { get => material == null ? new Material[0] : new[] { material }; set => material = value.FirstOrDefault(); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
    }

    public class FixedJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f);

        public static Camera main =>
            Engine.Live.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>
        /// The mapping is always an unrotated orthographic one: orthographic, fieldOfView and the
        /// camera's rotation are ignored, unlike Unity, which uses the camera's full projection.
        /// </summary>
        float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit + c.x, (s.y - Screen.height / 2f) / PixelsPerUnit + c.y, c.z + s.z);
        }
    }
}
