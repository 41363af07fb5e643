// The host's part (the web page and the person in front of it), shared by the example and the tests:
// loads the scene outline, runs frames, and carries out the commands of README.md ('Run').
// Every call the program makes to the page is printed as "ExternalCall: NAME(arg, …)", Debug output as "Log: …".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Each line the host prints.</summary>
        public static event Action<string> Output;
        /// <summary>Every line printed since the scene was loaded.</summary>
        public static readonly List<string> Lines = new List<string>();

        static Host()
        {
            Application.ExternalCalled += (n, args) =>
                Emit("ExternalCall: " + n + "(" + string.Join(", ", args.Select(a => a == null ? "null" : System.Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
            Debug.Logged += s => Emit("Log: " + s);
        }

        static void Emit(string line)
        {
            Lines.Add(line);
            if (Output != null) Output(line);
        }

        /// <summary>Loads a scene outline; its Resources folder is the one beside it.</summary>
        public static void Load(string scenePath)
        {
            Player.Reset();
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            Random.Seed(1);
            Lines.Clear();
            Resources.Root = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(scenePath)), "Resources");
            List<GameObject> roots = Outline.Read(scenePath);
            foreach (GameObject r in roots) { Player.AddRoot(r); r.transform.gameObject.inScene = true; }
            foreach (GameObject r in roots) Player.SetInScene(r, true);
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Player.Frame(); }
        /// <summary>
        /// Time here passes only as whole frames of Time.Step, not as real time as in a running
        /// Unity player. For example, waiting 0.5 s at a step of 0.02 gives Ceiling(25 - 0.001) =
        /// 25 frames. The small subtraction keeps a float quotient such as 25.000002 from adding a
        /// 26th frame.
        /// </summary>
        public static void Wait(float seconds) { Frames((int)Math.Ceiling(seconds / Time.Step - 1e-3)); }

        /// <summary>An object by its path from the root, or by the end of its path as GameObject.Find takes it, inactive
        /// ones too; "PATH[N]" is the N-th object of that path (rows whose icons share one name).</summary>
        public static GameObject Resolve(string path)
        {
            string p = path.Trim().Trim('"');
            int n = 1;
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(p, @"^(.*)\[(\d+)\]$");
            if (m.Success) { p = m.Groups[1].Value; n = int.Parse(m.Groups[2].Value); }
            string[] parts = p.Trim('/').Split('/');
            List<GameObject> full = new List<GameObject>(), tail = new List<GameObject>();
            foreach (GameObject go in Player.AllObjects(true))
            {
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i >= 0) continue;
                if (t == null) full.Add(go);
                else tail.Add(go);
            }
            // Unlike Unity's GameObject.Find, inactive objects count too. Objects whose whole path
            // from the root matches come before those matching only by the end of their path, so
            // "[1]" gives a full-path match when one exists. An N beyond the count gives null.
            full.AddRange(tail);
            return n <= full.Count ? full[n - 1] : null;
        }

        /// <summary>Carries out one command line of the example.</summary>
        public static void Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            try
            {
                Do(cmd, rest);
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Emit("Error: " + inner.GetType().Name + ": " + inner.Message);
            }
        }

        static void Do(string cmd, string rest)
        {
            string[] w = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (cmd)
            {
                case "frames": Frames(int.Parse(w[0])); return;
                case "wait": Wait(float.Parse(w[0], CultureInfo.InvariantCulture)); return;
                case "send": Send(rest); return;
                case "mouse": Input.SetMouse(F(w[0]), F(w[1])); return;
                case "button": Input.SetButton(int.Parse(w[0]), w[1] == "down"); return;
                case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[0]), w[1] == "down"); return;
                case "screen": Screen.SetResolution(int.Parse(w[0]), int.Parse(w[1]), Screen.fullScreen); return;
                case "axis": Input.SetAxis(rest.Substring(0, rest.LastIndexOf(' ')).Trim(), F(w[w.Length - 1])); return;
                case "show": Show(Target(rest, 0, out _)); return;
                case "tree": Tree(Target(rest, 0, out _).transform, 0); return;
                case "click":
                    {
                        bool right = w.Length > 1 && w[w.Length - 1] == "right";
                        Click(Target(rest, right ? 1 : 0, out _), right);
                        return;
                    }
                case "dblclick": DoubleClick(Target(rest, 0, out _)); return;
                case "hover": { GameObject go = Target(rest, 1, out string[] a); Hover(go, a[0] == "on"); return; }
                case "drag": { GameObject go = Target(rest, 2, out string[] a); Drag(go, F(a[0]), F(a[1])); return; }
                case "type": Type(rest); return;
                default: Emit("Error: unknown command " + cmd); return;
            }
        }

        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>The object named by the words of rest but its last tail words, which come back in tail.</summary>
        static GameObject Target(string rest, int tailWords, out string[] tail)
        {
            string[] w = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            tail = w.Skip(w.Length - tailWords).ToArray();
            string path = string.Join(" ", w.Take(w.Length - tailWords));
            GameObject go = Resolve(path);
            if (go == null) throw new ArgumentException("no object " + path);
            return go;
        }

        static void Send(string rest)
        {
            string[] w = rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            GameObject go = GameObject.Find(w[0]);
            if (go == null) { Emit("Error: no object " + w[0]); return; }
            string arg = w.Length > 2 ? w[2] : null;
            if (arg != null && arg.StartsWith("@")) arg = File.ReadAllText(arg.Substring(1), Encoding.UTF8).Trim();
            go.SendMessage(w[1], arg, SendMessageOptions.RequireReceiver);
        }

        static bool IsUI(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent) if (t.gameObject.GetComponent<UIRoot>() != null) return true;
            return false;
        }

        static void NeedActive(GameObject go)
        {
            if (!go.activeInHierarchy) throw new InvalidOperationException(go.transform.Path + " is not shown");
        }

        /// <summary>The object's point on the screen: its collider's centre, else its position.</summary>
        static Vector3 ScreenPoint(GameObject go)
        {
            Camera cam = Camera.main;
            if (cam == null) throw new InvalidOperationException("no main camera");
            Collider c = go.GetComponent<Collider>();
            Vector3 world = c != null ? go.transform.TransformPoint(c.BoxCenter) : go.transform.position;
            Vector3 s = cam.WorldToScreenPoint(world);
            if (s.z <= 0) throw new InvalidOperationException(go.transform.Path + " is behind the camera");
            return s;
        }

        public static void Click(GameObject go, bool right)
        {
            NeedActive(go);
            // For an object under a UIRoot, the click goes straight to UICamera's messages without
            // touching Input or the mouse position. NGUI instead finds its target by a ray cast
            // from the mouse. Only objects outside a UIRoot get a real mouse move, press and
            // release over frames.
            if (IsUI(go)) { UICamera.SimulateClick(go, right ? -2 : -1); Frames(1); return; }
            Vector3 s = ScreenPoint(go);
            int b = right ? 1 : 0;
            Input.SetMouse(s.x, s.y); Frames(1);
            Input.SetButton(b, true); Frames(1);
            Input.SetButton(b, false); Frames(1);
        }

        public static void DoubleClick(GameObject go)
        {
            NeedActive(go);
            if (IsUI(go)) { UICamera.SimulateDoubleClick(go); Frames(1); return; }
            Vector3 s = ScreenPoint(go);
            Input.SetMouse(s.x, s.y); Frames(1);
            for (int i = 0; i < 2; i++)
            {
                Input.SetButton(0, true); Frames(1);
                Input.SetButton(0, false); Frames(1);
            }
        }

        public static void Hover(GameObject go, bool on)
        {
            if (on) NeedActive(go);
            if (IsUI(go)) { UICamera.SimulateHover(go, on); Frames(1); return; }
            if (on) { Vector3 s = ScreenPoint(go); Input.SetMouse(s.x, s.y); }
            else Input.SetMouse(-1000, -1000);
            Frames(1);
        }

        public static void Drag(GameObject go, float dx, float dy)
        {
            NeedActive(go);
            if (IsUI(go)) { UICamera.SimulateDrag(go, new Vector2(dx, dy)); Frames(1); return; }
            Vector3 s = ScreenPoint(go);
            Input.SetMouse(s.x, s.y); Frames(1);
            Input.SetButton(0, true); Frames(1);
            const int steps = 5;
            for (int i = 1; i <= steps; i++) { Input.SetMouse(s.x + dx * i / steps, s.y + dy * i / steps); Frames(1); }
            Input.SetButton(0, false); Frames(1);
        }

        static void Type(string rest)
        {
            string[] w = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int n = w.Length - 1; n >= 1; n--)
            {
                GameObject go = Resolve(string.Join(" ", w.Take(n)));
                if (go == null) continue;
                NeedActive(go);
                UICamera.SimulateType(go, string.Join(" ", w.Skip(n)));
                Frames(1);
                return;
            }
            throw new ArgumentException("no object in " + rest);
        }

        // ---- show and tree ----
        static readonly string[] shown = { "text", "spriteName", "normalSprite", "color", "alpha", "width", "height", "mainTexture", "value",
            "fieldOfView", "orthographicSize", "cullingMask", "clearFlags", "orthographic", "enabled", "isTrigger", "size", "positionCount", "startColor", "endColor", "flashing", "to", "from" };

        public static void Show(GameObject go)
        {
            Transform t = go.transform;
            Emit(t.Path + " active=" + go.activeSelf + (go.activeSelf != go.activeInHierarchy ? " (hidden by a parent)" : "") + " layer=" + go.layer
                + " pos=" + V(t.position) + " local=" + V(t.localPosition) + " rot=" + V(t.eulerAngles) + " scale=" + V(t.localScale));
            foreach (Component c in go.components)
            {
                if (c is Transform || c.destroyed) continue;
                Emit("  " + Describe(c));
            }
            if (go.GetComponent<Camera>() != null && Camera.main != null && Camera.main.gameObject == go && Cursor.texture != null)
                Emit("  Cursor " + Cursor.texture.name);
        }

        static string V(Vector3 v) { return v.ToString("0.###"); }

        static string Describe(Component c)
        {
            StringBuilder b = new StringBuilder(c.GetType().Name);
            Type type = c.GetType();
            bool own = type.Assembly != typeof(Host).Assembly;
            foreach (string n in own ? new[] { "currentState", "enabled" } : shown)
            {
                MemberInfo m = (MemberInfo)type.GetProperty(n, BindingFlags.Instance | BindingFlags.Public) ?? type.GetField(n, BindingFlags.Instance | BindingFlags.Public);
                if (m == null) continue;
                object v;
                try { v = m is PropertyInfo ? ((PropertyInfo)m).GetValue(c) : ((FieldInfo)m).GetValue(c); }
                catch (Exception) { continue; }
                if (n == "currentState") v = v == null ? "none" : v.GetType().Name;
                else if (v is Object) v = ((Object)v) ? ((Object)v).name : "none";
                else if (v is string) v = "\"" + v + "\"";
                else if (v is Vector3) v = V((Vector3)v);
                else if (v is IFormattable) v = ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
                b.Append(' ').Append(n == "currentState" ? "state" : n).Append('=').Append(v);
            }
            if (c is Animator) foreach (KeyValuePair<string, int> p in ((Animator)c).ints) b.Append(' ').Append(p.Key).Append('=').Append(p.Value);
            return b.ToString();
        }

        static void Tree(Transform t, int depth)
        {
            Emit(new string(' ', depth * 2) + t.name + (t.gameObject.activeSelf ? "" : " (inactive)")
                + string.Concat(t.gameObject.components.Where(c => !(c is Transform) && !c.destroyed).Select(c => " | " + c.GetType().Name)));
            foreach (Transform c in t.children.ToArray()) if (!c.gameObject.destroyed) Tree(c, depth + 1);
        }
    }
}
