// Stand-in for Unity's scene and asset loading: the outline format (one object a line, two spaces of
// indent a level, object options then '|'-separated components with their values) for the scene and for the
// prefabs that Resources.Load reads, and images (PNG/JPEG) as Texture2D.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The folder Resources.Load reads; the host sets it beside the scene.</summary>
        internal static string Root = "";
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static void Reset() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        /// <summary>
        /// Unlike Unity, which loads any asset type in a Resources folder, only two kinds of file
        /// under Root are read: an outline ".prefab" for a GameObject request, or a ".png" then
        /// ".jpg" for a Texture2D request. Any other type or a missing file gives null, as Unity
        /// gives for a missing asset.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.Name;
            Object o;
            if (cache.TryGetValue(key, out o)) return o;
            string file = System.IO.Path.Combine(Root, path);
            if (File.Exists(file + ".prefab") && type.IsAssignableFrom(typeof(GameObject)))
            {
                o = Outline.Read(file + ".prefab")[0];
            }
            else
            {
                foreach (string ext in new[] { ".png", ".jpg" })
                {
                    if (!File.Exists(file + ext) || !type.IsAssignableFrom(typeof(Texture2D))) continue;
                    Texture2D t = new Texture2D(0, 0);
                    t.LoadImage(File.ReadAllBytes(file + ext));
                    t.name = System.IO.Path.GetFileName(path);
                    o = t;
                    break;
                }
            }
            // The cache key is the path plus the type name, and a null result is cached too. A
            // file added after a failed load therefore stays null until Reset, and repeated loads
            // of a prefab return the same first-root object read from its outline.
            cache[key] = o;
            return o;
        }
    }

    internal static class Outline
    {
        static readonly Regex option = new Regex(@"\s(active|layer|tag|pos|rot|scale)=");
        static bool programLoaded;

        class Pending { public Component target; public MemberInfo member; public string path; }

        /// <summary>Reads an outline into objects outside the scene; returns the roots in file order.</summary>
        internal static List<GameObject> Read(string file)
        {
            List<GameObject> roots = new List<GameObject>();
            List<GameObject> stack = new List<GameObject>();
            List<Pending> refs = new List<Pending>();
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                lineNo++;
                string line = raw.TrimEnd();
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                int indent = (line.Length - line.TrimStart(' ').Length) / 2;
                try
                {
                    List<string> segs = Split(line.Trim(), '|');
                    GameObject go = MakeObject(segs[0]);
                    if (indent == 0) roots.Add(go);
                    else go.transform.ParentForClone(stack[indent - 1].transform);
                    if (stack.Count > indent) stack.RemoveRange(indent, stack.Count - indent);
                    stack.Add(go);
                    for (int i = 1; i < segs.Count; i++) AddComponent(go, segs[i], refs);
                }
                catch (Exception e)
                {
                    throw new FormatException(file + ":" + lineNo + ": " + e.Message, e);
                }
            }
            foreach (Pending p in refs)
            {
                // an NGUI event list (List<EventDelegate>) takes "@path:Method": that method of a MonoBehaviour on the object
                string method = null;
                if (MemberType(p.member) == typeof(List<EventDelegate>))
                {
                    method = p.path.Substring(p.path.LastIndexOf(':') + 1);
                    p.path = p.path.Substring(0, p.path.LastIndexOf(':'));
                }
                GameObject target = null;
                foreach (GameObject r in roots)
                {
                    string path = p.path.TrimStart('/');
                    if (path == r.name) target = r;
                    else if (path.StartsWith(r.name + "/")) { Transform t = r.transform.Find(path.Substring(r.name.Length + 1)); if (t != null) target = t.gameObject; }
                    if (target != null) break;
                }
                if (target == null) throw new FormatException(file + ": no object " + p.path);
                Type mt = MemberType(p.member);
                object value = mt.IsAssignableFrom(typeof(GameObject)) ? (object)target : target.GetComponent(mt);
                if (mt == typeof(Transform)) value = target.transform;
                if (method != null)
                    foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
                        if (b.GetType().GetMethod(method) != null) { value = new List<EventDelegate> { new EventDelegate(b, method) }; break; }
                SetMember(p.target, p.member, value);
            }
            return roots;
        }

        /// <summary>Splits on sep outside double quotes.</summary>
        static List<string> Split(string s, char sep)
        {
            List<string> parts = new List<string>();
            StringBuilder cur = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && quoted && i + 1 < s.Length) { cur.Append(c).Append(s[++i]); continue; }
                if (c == '"') quoted = !quoted;
                if (c == sep && !quoted) { parts.Add(cur.ToString().Trim()); cur.Clear(); continue; }
                cur.Append(c);
            }
            parts.Add(cur.ToString().Trim());
            return parts;
        }

        static string Unquote(string s)
        {
            if (s.Length < 2 || s[0] != '"' || s[s.Length - 1] != '"') return s;
            StringBuilder b = new StringBuilder();
            for (int i = 1; i < s.Length - 1; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length - 1)
                {
                    char n = s[++i];
                    b.Append(n == 'n' ? '\n' : n);
                }
                else b.Append(s[i]);
            }
            return b.ToString();
        }

        static GameObject MakeObject(string seg)
        {
            string name, opts = "";
            if (seg.StartsWith("\""))
            {
                int end = seg.IndexOf('"', 1);
                name = seg.Substring(1, end - 1);
                opts = seg.Substring(end + 1);
            }
            else
            {
                Match m = option.Match(seg);
                name = m.Success ? seg.Substring(0, m.Index).Trim() : seg;
                opts = m.Success ? seg.Substring(m.Index) : "";
            }
            GameObject go = new GameObject(name, true);
            foreach (string tok in Split(opts.Trim(), ' '))
            {
                if (tok.Length == 0) continue;
                int eq = tok.IndexOf('=');
                string k = tok.Substring(0, eq), v = Unquote(tok.Substring(eq + 1));
                switch (k)
                {
                    case "active": go.activeSelfValue = bool.Parse(v); break;
                    case "layer": go.layer = int.Parse(v); break;
                    case "tag": go.tag = v; break;
                    case "pos": go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3)); break;
                    case "rot": go.transform.localEulerAngles = (Vector3)Convert(v, typeof(Vector3)); break;
                    case "scale": go.transform.localScale = (Vector3)Convert(v, typeof(Vector3)); break;
                    default: throw new FormatException("unknown option " + k);
                }
            }
            return go;
        }

        internal static Type FindType(string name)
        {
            if (!programLoaded)
            {
                programLoaded = true;
                try { Assembly.Load("Program"); } catch (Exception) { }
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type t in SafeTypes(a))
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
            }
            throw new FormatException("no component type " + name);
        }
        static Type[] SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return Array.FindAll(e.Types, t => t != null); }
        }

        static void AddComponent(GameObject go, string seg, List<Pending> refs)
        {
            List<string> toks = Split(seg, ' ');
            toks.RemoveAll(t => t.Length == 0);
            Type type = FindType(toks[0]);
            Component c = type == typeof(Transform) ? go.transform : go.AddComponent(type);
            for (int i = 1; i < toks.Count; i++)
            {
                int eq = toks[i].IndexOf('=');
                string k = toks[i].Substring(0, eq), v = Unquote(toks[i].Substring(eq + 1));
                MemberInfo m = FindMember(type, k);
                if (m == null) throw new FormatException(type.Name + " has no member " + k);
                if (v.StartsWith("@")) refs.Add(new Pending { target = c, member = m, path = v.Substring(1) });
                else SetMember(c, m, Convert(v, MemberType(m)));
            }
        }

        static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) return p;
                FieldInfo f = t.GetField(name, flags | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }
        static Type MemberType(MemberInfo m) { return m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType; }
        static void SetMember(object target, MemberInfo m, object value)
        {
            if (m is FieldInfo) ((FieldInfo)m).SetValue(target, value);
            else ((PropertyInfo)m).SetValue(target, value);
        }

        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
        internal static object Convert(string v, Type t)
        {
            if (t == typeof(string)) return v;
            if (t == typeof(bool)) return bool.Parse(v);
            if (t == typeof(int)) return int.Parse(v, CultureInfo.InvariantCulture);
            if (t == typeof(float)) return F(v);
            if (t == typeof(double)) return double.Parse(v, CultureInfo.InvariantCulture);
            if (t.IsEnum) return Enum.Parse(t, v);
            string[] p = v.Split(',');
            if (t == typeof(Vector2)) return new Vector2(F(p[0]), F(p[1]));
            if (t == typeof(Vector3)) return new Vector3(F(p[0]), F(p[1]), p.Length > 2 ? F(p[2]) : 0);
            if (t == typeof(Vector4)) return new Vector4(F(p[0]), F(p[1]), F(p[2]), F(p[3]));
            if (t == typeof(Color)) return new Color(F(p[0]), F(p[1]), F(p[2]), p.Length > 3 ? F(p[3]) : 1);
            if (t == typeof(Quaternion)) return Quaternion.Euler(F(p[0]), F(p[1]), F(p[2]));
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(v, t);
            throw new FormatException("cannot set a " + t.Name + " from " + v);
        }
    }
}
