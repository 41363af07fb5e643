// Stand-in for UnityEngine's services the scripts call: Time, Input, Screen, Camera, Physics and colliders,
// renderers and materials, textures, cursor, TextMesh, LineRenderer, Animator, NavMeshAgent, Application, Debug,
// JsonUtility, WWW, LayerMask. Plain state where Unity would render; the host sets input and screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The fixed step of one frame.</summary>
        public const float Step = 1f / 30f;
        static double now;
        /// <summary>
        /// Every frame advances the clock by exactly Step here, so deltaTime never varies, unlike
        /// Unity, where it is the measured time of the last frame.
        /// </summary>
        public static float deltaTime { get { return Step; } }
        public static float time { get { return (float)now; } }
        /// <summary>
        /// Here this is the same frame-stepped clock as time, unlike Unity, where it reads the real
        /// clock and keeps running when the game time does not.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)now; } }
        public static int frameCount { get; private set; }
        internal static void Advance() { now += Step; frameCount++; }
        internal static void Reset() { now = 0; frameCount = 0; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }

    /// <summary>Input as the host sets it for the next frame; "down"/"up" last one frame.</summary>
    public static class Input
    {
        static Vector3 mouse = new Vector3(-1000, -1000, 0), lastMouse = new Vector3(-1000, -1000, 0);
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>(), axesNext = new Dictionary<string, float>();

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int b) { return held[b]; }
        public static bool GetMouseButtonDown(int b) { return down[b]; }
        public static bool GetMouseButtonUp(int b) { return up[b]; }
        public static bool GetKey(KeyCode k) { return keys.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return keysUp.Contains(k); }
        public static bool anyKey { get { return keys.Count > 0 || held[0] || held[1] || held[2]; } }
        /// <summary>
        /// An axis name the host never set gives 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string name)
        {
            float v;
            return axes.TryGetValue(name, out v) ? v : 0f;
        }

        // ---- the host's side ----
        internal static void SetMouse(float x, float y) { mouse = new Vector3(x, y, 0); }
        internal static void SetButton(int b, bool pressed)
        {
            if (pressed && !held[b]) down[b] = true;
            if (!pressed && held[b]) up[b] = true;
            held[b] = pressed;
        }
        internal static void SetKey(KeyCode k, bool pressed)
        {
            if (pressed && keys.Add(k)) keysDown.Add(k);
            if (!pressed && keys.Remove(k)) keysUp.Add(k);
        }
        internal static void SetAxis(string name, float value) { axesNext[name] = value; }

        /// <summary>Mouse X/Y follow the pointer's movement (Unity's default sensitivity 0.1 per pixel) unless the host set them.</summary>
        internal static void BeginFrame()
        {
            axes.Clear();
            if (lastMouse.x > -999 && mouse.x > -999)
            {
                axes["Mouse X"] = (mouse.x - lastMouse.x) * 0.1f;
                axes["Mouse Y"] = (mouse.y - lastMouse.y) * 0.1f;
            }
            foreach (KeyValuePair<string, float> a in axesNext) axes[a.Key] = a.Value;
            axesNext.Clear();
            lastMouse = mouse;
        }
        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) down[i] = up[i] = false;
            keysDown.Clear();
            keysUp.Clear();
        }
        internal static void Reset()
        {
            mouse = lastMouse = new Vector3(-1000, -1000, 0);
            for (int i = 0; i < 3; i++) held[i] = down[i] = up[i] = false;
            keys.Clear(); keysDown.Clear(); keysUp.Clear(); axes.Clear(); axesNext.Clear();
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static bool fullScreen;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;
        public float depth;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                if (last != null && last.enabled && last.gameObject.tag == "MainCamera" && last.gameObject.activeInHierarchy) return last;
                last = null;
                foreach (GameObject go in Player.AllObjects(false))
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return last = c;
                }
                return null;
            }
        }
        static Camera last;
        /// <summary>
        /// Both sizes are always the whole screen here, unlike Unity, where pixelWidth and
        /// pixelHeight follow the camera's viewport rect.
        /// </summary>
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        float Tan { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = Screen.height * 0.5f;
            float s = orthographic ? h / orthographicSize : (Math.Abs(v.z) < 1e-6f ? 0 : h / (v.z * Tan));
            return new Vector3(Screen.width * 0.5f + v.x * s, h + v.y * s, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 sp)
        {
            float h = Screen.height * 0.5f;
            float x = (sp.x - Screen.width * 0.5f) / h, y = (sp.y - h) / h;
            Vector3 local = orthographic ? new Vector3(x * orthographicSize, y * orthographicSize, sp.z) : new Vector3(x * sp.z * Tan, y * sp.z * Tan, sp.z);
            return transform.position + transform.rotation * local;
        }
        public Ray ScreenPointToRay(Vector3 sp)
        {
            float h = Screen.height * 0.5f;
            float x = (sp.x - Screen.width * 0.5f) / h, y = (sp.y - h) / h;
            if (orthographic)
                return new Ray(transform.position + transform.rotation * new Vector3(x * orthographicSize, y * orthographicSize, 0), transform.forward);
            return new Ray(transform.position, transform.rotation * new Vector3(x * Tan, y * Tan, 1));
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        /// <summary>Local box: centre and size; other colliders are the unit box of their transform.</summary>
        internal virtual Vector3 BoxCenter { get { return Vector3.zero; } }
        internal virtual Vector3 BoxSize { get { return Vector3.one; } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 BoxCenter { get { return center; } }
        internal override Vector3 BoxSize { get { return size; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static IEnumerable<Collider> Colliders()
        {
            foreach (Collider c in Player.Colliders().ToArray())
                if (c.enabled && !c.destroyed) yield return c;
        }
        static bool Hit(Collider c, Ray ray, out float dist)
        {
            dist = 0;
            Transform t = c.transform;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            o = o - c.BoxCenter;
            Vector3 half = c.BoxSize * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = o[i], di = d[i], h = Math.Abs(half[i]);
                if (Math.Abs(di) < 1e-9f) { if (oi < -h || oi > h) return false; continue; }
                float t1 = (-h - oi) / di, t2 = (h - oi) / di;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmax < 0) return false;
            // A ray that starts inside a box hits it at distance 0 here, unlike Unity, where a
            // raycast does not detect a collider whose inside holds its origin.
            dist = Math.Max(tmin, 0);
            return true;
        }
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask);
            hit = all.Length > 0 ? all[0] : new RaycastHit();
            return all.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit hit;
            return Raycast(new Ray(origin, direction), out hit, maxDistance, DefaultRaycastLayers);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out hit, maxDistance, DefaultRaycastLayers);
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return RaycastAll(new Ray(origin, direction), float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return RaycastAll(new Ray(origin, direction), maxDistance, DefaultRaycastLayers); }
        /// <summary>Every hit, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                float d;
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !Hit(c, ray, out d) || d > maxDistance) continue;
                hits.Add(new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d });
            }
            // Sorting makes the order nearest first here, unlike Unity, whose RaycastAll results
            // come in no defined order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Colliders())
            {
                Transform t = c.transform;
                Vector3 local = t.InverseTransformPoint(position) - c.BoxCenter, half = c.BoxSize * 0.5f, closest = local;
                for (int i = 0; i < 3; i++) closest[i] = Mathf.Clamp(local[i], -Math.Abs(half[i]), Math.Abs(half[i]));
                if (Vector3.Distance(t.TransformPoint(closest + c.BoxCenter), position) <= radius) list.Add(c);
            }
            return list.ToArray();
        }
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Points" };
        public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader in this stub, unlike Unity, which returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
        /// <summary>
        /// Only "_Color" has any effect here and other property names are ignored, unlike Unity,
        /// where SetColor stores a value under any property name.
        /// </summary>
        public void SetColor(string propertyName, Color c) { if (propertyName == "_Color") color = c; }
    }
    public class Renderer : Behaviour
    {
        Material[] mats;
        Material[] Mats { get { if (mats == null) mats = new Material[] { new Material((Shader)null) { name = "Default-Material" } }; return mats; } }
        /// <summary>The renderer's own material.</summary>
        public Material material { get { return Mats[0]; } set { mats = new Material[] { value }; } }
        /// <summary>
        /// Neither material nor materials makes a copy here, unlike Unity, where reading them gives
        /// this renderer its own instances of the shared materials.
        /// </summary>
        public Material[] materials { get { return Mats; } set { mats = value; } }
        /// <summary>Instantiate gives the copy its own materials.</summary>
        internal override Component CloneFor(GameObject go)
        {
            Renderer r = (Renderer)base.CloneFor(go);
            if (mats != null) r.mats = Array.ConvertAll(mats, m => m == null ? null : new Material(m));
            return r;
        }
        /// <summary>For the outline: the colour of the material.</summary>
        public Color color { get { return material.color; } set { material.color = value; } }
    }
    public class MeshRenderer : Renderer { }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>Reads the size from PNG or JPEG bytes.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 8 < data.Length;)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    int marker = data[i + 1], len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC2)
                    {
                        height = (data[i + 5] << 8) | data[i + 6];
                        width = (data[i + 7] << 8) | data[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public enum CursorMode { Auto, ForceSoftware }
    public static class Cursor
    {
        public static Texture2D texture { get; private set; }
        public static Vector2 hotspot { get; private set; }
        /// <summary>
        /// The mode argument is ignored here, unlike Unity, which uses it to choose between a
        /// hardware and a software cursor.
        /// </summary>
        public static void SetCursor(Texture2D t, Vector2 hot, CursorMode mode) { texture = t; hotspot = hot; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }

    public class LineRenderer : Renderer
    {
        public Color startColor = Color.white, endColor = Color.white;
        public float startWidth = 1, endWidth = 1;
        Vector3[] points = new Vector3[0];
        public int positionCount { get { return points.Length; } }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetVertexCount(int count) { Array.Resize(ref points, count); }
        public void SetPosition(int index, Vector3 p) { points[index] = p; }
        internal override Component CloneFor(GameObject go)
        {
            LineRenderer l = (LineRenderer)base.CloneFor(go);
            l.points = (Vector3[])points.Clone();
            return l;
        }
    }

    public class Animator : Behaviour
    {
        internal Dictionary<string, int> ints = new Dictionary<string, int>();
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
        internal override Component CloneFor(GameObject go)
        {
            Animator a = (Animator)base.CloneFor(go);
            a.ints = new Dictionary<string, int>(ints);
            return a;
        }
    }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }
    /// <summary>No navigation mesh here: the path is the straight line from the agent to the target.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool CalculatePath(Vector3 target, NavMeshPath path)
        {
            path.corners = new Vector3[] { transform.position, target };
            return true;
        }
        /// <summary>
        /// Warp always moves the object and returns true here, unlike Unity, where it returns false
        /// if the position cannot be placed on a navigation mesh.
        /// </summary>
        public bool Warp(Vector3 position) { transform.position = position; return true; }
    }

    public static class Application
    {
        /// <summary>The host (the web page's stand-in) listens here.</summary>
        internal static event Action<string, object[]> ExternalCalled;
        public static void ExternalCall(string functionName, params object[] args)
        {
            if (ExternalCalled != null) ExternalCalled(functionName, args);
        }
    }

    public static class Debug
    {
        internal static event Action<string> Logged;
        static void Write(string s) { if (Logged != null) Logged(s); else Console.WriteLine("Log: " + s); }
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogException(Exception e) { Write("Exception: " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e)); }
        static string FirstFrame(Exception e)
        {
            string st = e.StackTrace ?? "";
            int i = st.IndexOf('\n');
            return (i < 0 ? st : st.Substring(0, i)).Trim();
        }
    }

    /// <summary>Public fields of [Serializable] classes, as Unity's JsonUtility: absent strings and lists are empty, not null.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) throw new ArgumentException("JSON parse error: The document is empty.");
            T value;
            try { value = JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            Fill(value, 0);
            return value;
        }
        static void Fill(object o, int depth)
        {
            if (o == null || depth > 8) return;
            if (o is IList) { foreach (object e in (IList)o) Fill(e, depth + 1); return; }
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object v = f.GetValue(o);
                if (v == null && f.FieldType == typeof(string)) f.SetValue(o, "");
                else if (v == null && f.FieldType.IsGenericType && typeof(IList).IsAssignableFrom(f.FieldType)) f.SetValue(o, Activator.CreateInstance(f.FieldType));
                else if (v == null && f.FieldType.IsArray) f.SetValue(o, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (v != null && !f.FieldType.IsPrimitive && f.FieldType != typeof(string)) Fill(v, depth + 1);
            }
        }
        public static string ToJson(object obj)
        {
            if (obj == null || obj is IEnumerable) return "{}";
            // System.Text.Json also writes public properties and serializes any class without
            // checking for [Serializable], unlike Unity's JsonUtility, which writes only
            // serializable fields.
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }
    }

    /// <summary>Downloads: file:// from disk, http(s) through HttpClient.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        Task<byte[]> task;
        byte[] data;
        string err;
        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://")) data = File.ReadAllBytes(Uri.UnescapeDataString(url.Substring(7)));
                else task = client.GetByteArrayAsync(url);
            }
            catch (Exception e) { err = e.Message; }
        }
        public string url { get; private set; }
        public bool isDone
        {
            get
            {
                if (task == null) return true;
                // Reading isDone can block for up to 50 ms here, unlike Unity, where it returns at
                // once.
                if (!task.IsCompleted) task.Wait(TimeSpan.FromMilliseconds(50));
                return task.IsCompleted;
            }
        }
        void Finish()
        {
            if (task == null || !task.IsCompleted || data != null || err != null) return;
            if (task.IsFaulted) err = task.Exception.InnerException.Message;
            else if (task.IsCanceled) err = "timed out";
            else data = task.Result;
        }
        public string error { get { Finish(); return err; } }
        public byte[] bytes { get { Finish(); return data ?? new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8);
                t.LoadImage(bytes);
                return t;
            }
        }
    }
}
