// Stand-in for the Unity player loop: the scene's objects, Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy,
// coroutines, Invoke, delayed Destroy, Instantiate's deep copy, and OnMouse* events from the main camera.
// Plain and deterministic: one frame is one call of Frame(), Time advances by a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs an imitation of Unity's player loop over a static scene. roots holds the top-level
    /// objects and behaviours every MonoBehaviour that has been awoken. version is raised by each
    /// hierarchy change, so AllObjects and Colliders rebuild their cached lists only after one.
    /// Frame advances Time and Input, sends OnMouse events, calls Start once per behaviour and then
    /// Update, fires due Invokes, steps ready coroutines, calls LateUpdate, and last destroys
    /// through DestroyNow what Destroy queued. Reset destroys every root and clears all lists.
    /// </summary>
    internal static class Player
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> messageCache = new Dictionary<(Type, string, Type), MethodInfo>();
        static GameObject hovered, mouseTarget;

        class Invocation { public MonoBehaviour target; public string method; public float due; }

        // ---- the scene ----
        internal static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

        internal static void AddRoot(GameObject go) { version++; if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { version++; roots.Remove(go); }

        /// <summary>A new root object enters the scene: it and its active children wake up.</summary>
        internal static void AddToScene(GameObject go)
        {
            if (go.transform.parent == null) AddRoot(go);
            SetInScene(go, true);
        }

        internal static void SetInScene(GameObject go, bool value)
        {
            version++;
            Mark(go.transform, value);
            if (value) Activate(go);
        }
        static void Mark(Transform t, bool value)
        {
            t.gameObject.inScene = value;
            foreach (Transform c in t.children) Mark(c, value);
        }

        /// <summary>Counts the changes of the hierarchy, so that the lists below are made again only after one.</summary>
        internal static int version;
        static readonly List<GameObject>[] all = new List<GameObject>[2];
        static readonly int[] allVersion = { -1, -1 };
        static List<Collider> colliders;
        static int collidersVersion = -1;

        internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            int i = includeInactive ? 1 : 0;
            if (allVersion[i] == version) return all[i];
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) Walk(r.transform, includeInactive, list);
            all[i] = list;
            allVersion[i] = version;
            return list;
        }

        /// <summary>The colliders of the active objects.</summary>
        internal static List<Collider> Colliders()
        {
            if (collidersVersion == version) return colliders;
            colliders = new List<Collider>();
            foreach (GameObject go in AllObjects(false)) colliders.AddRange(go.GetComponents<Collider>());
            collidersVersion = version;
            return colliders;
        }
        static void Walk(Transform t, bool includeInactive, List<GameObject> list)
        {
            if (t.gameObject.destroyed || (!includeInactive && !t.gameObject.activeSelf)) return;
            list.Add(t.gameObject);
            foreach (Transform c in t.children.ToArray()) Walk(c, includeInactive, list);
        }

        /// <summary>GameObject.Find: a name, or a path whose last names match ("Factory", "MyModels/Factory", "/UI Root").</summary>
        internal static GameObject Find(string path, bool includeInactive)
        {
            bool fromRoot = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in AllObjects(includeInactive))
            {
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && (!fromRoot || t == null)) return go;
            }
            return null;
        }

        // ---- activation ----
        internal static List<Behaviour> EnabledBehaviours(GameObject go)
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                if (mb.onEnableCalled) list.Add(mb);
            return list;
        }

        internal static void Activate(GameObject go)
        {
            if (!go.inScene || go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Awaken(c);
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void Deactivate(List<Behaviour> before)
        {
            foreach (Behaviour b in before)
            {
                MonoBehaviour mb = (MonoBehaviour)b;
                if (!mb.gameObject.activeInHierarchy) Disable(mb);
            }
        }

        internal static void ActivationChanged(GameObject go, List<Behaviour> before)
        {
            Deactivate(before);
            Activate(go);
        }

        internal static void Awaken(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed || !mb.gameObject.inScene) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            if (!mb.gameObject.activeInHierarchy) mb.StopAllCoroutines();
            Call(mb, "OnDisable");
        }

        // ---- messages ----
        internal static MethodInfo FindMessage(Type type, string name, object value)
        {
            var key = (type, name, value == null ? null : value.GetType());
            MethodInfo found;
            if (messageCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && value == null) { found = m; break; }
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) found = m;
                    if (ps.Length == 0 && found == null) found = m;
                }
            }
            messageCache[key] = found;
            return found;
        }

        /// <summary>Calls a message; an exception is logged and the loop goes on, as in Unity.</summary>
        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMessage(mb.GetType(), name, null);
            if (m == null || m.GetParameters().Length != 0) return null;
            try
            {
                object r = m.Invoke(mb, null);
                if (r is IEnumerator && !mb.destroyed) mb.StartCoroutine((IEnumerator)r);
                return r;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static void SendSafe(GameObject go, string message)
        {
            try { go.SendMessage(message, null, SendMessageOptions.DontRequireReceiver); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---- coroutines and Invoke ----
        internal static void Step(MonoBehaviour mb, Coroutine co)
        {
            co.waitingOn = null;
            co.resumeAt = 0;
            co.yieldFrame = Time.frameCount;
            try
            {
                while (co.stack.Count > 0 && !co.done)
                {
                    IEnumerator top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        continue;
                    }
                    object cur = top.Current;
                    if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
                    if (cur is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)cur).seconds;
                    else if (cur is Coroutine || cur is WWW) co.waitingOn = cur;
                    return;
                }
            }
            catch (Exception e) { Debug.LogException(e); }
            co.done = true;
            mb.coroutines.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            if (co.waitingOn is WWW) return ((WWW)co.waitingOn).isDone;
            if (co.waitingOn is Coroutine) return ((Coroutine)co.waitingOn).done;
            if (co.resumeAt > 0) return Time.time >= co.resumeAt - 1e-4f;
            return Time.frameCount > co.yieldFrame;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time)
        {
            invokes.Add(new Invocation { target = mb, method = method, due = Time.time + time });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.target == (object)mb && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return invokes.Exists(i => i.target == (object)mb && i.method == method);
        }

        // ---- destroy ----
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject || obj is Component) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); }
            else obj.destroyed = true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            version++;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go == null && comp == null) { obj.destroyed = true; return; }
            if (comp is Transform) go = comp.gameObject;
            if (go != null)
            {
                foreach (Behaviour b in EnabledBehaviours(go)) Disable((MonoBehaviour)b);
                foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) if (mb.awoken) Call(mb, "OnDestroy");
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go);
                MarkDestroyed(go.transform);
                return;
            }
            MonoBehaviour m = comp as MonoBehaviour;
            if (m != null)
            {
                Disable(m);
                if (m.awoken) Call(m, "OnDestroy");
                m.StopAllCoroutines();
            }
            comp.destroyed = true;
            comp.gameObject.components.Remove(comp);
        }
        static void MarkDestroyed(Transform t)
        {
            t.gameObject.destroyed = true;
            foreach (Component c in t.gameObject.components)
            {
                c.destroyed = true;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) mb.StopAllCoroutines();
            }
            foreach (Transform c in t.children) MarkDestroyed(c);
        }

        // ---- Instantiate ----
        internal static GameObject CloneHierarchy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneObject(original, map);
            foreach (Object o in new List<Object>(map.Values))
            {
                MonoBehaviour mb = o as MonoBehaviour;
                if (mb != null || (o is Component && !(o is Transform))) Remap((Component)o, map);
            }
            return copy;
        }
        static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, true);
            go.layer = src.layer;
            go.tag = src.tag;
            go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            go.components.Clear();
            foreach (Component c in src.components)
            {
                if (c.destroyed) continue;
                Component cc = c.CloneFor(go);
                go.components.Add(cc);
                if (cc is Transform) go.transformValue = (Transform)cc;
                map[c] = cc;
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject cg = CloneObject(child.gameObject, map);
                cg.transform.ParentForClone(go.transform);
            }
            return go;
        }
        /// <summary>References to objects inside the copied hierarchy point at their copies, as Instantiate does.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every writable reference field is remapped here, private and non-serialized
                    // ones included, where Unity's Instantiate works only on serialized fields;
                    // arrays are not generic types, so they keep pointing at the original objects,
                    // unlike Unity, which remaps serialized arrays.
                    if (f.IsInitOnly || f.FieldType.IsValueType) continue;
                    object v = f.GetValue(c);
                    Object o = v as Object;
                    Object mapped;
                    if (o != null && map.TryGetValue(o, out mapped)) f.SetValue(c, mapped);
                    else if (v is IList && v.GetType().IsGenericType && f.DeclaringType != typeof(MonoBehaviour))
                    {
                        IList list = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in (IList)v) list.Add(e is Object && map.ContainsKey((Object)e) ? map[(Object)e] : e);
                        f.SetValue(c, list);
                    }
                }
            }
        }

        // ---- the frame ----
        internal static void Reset()
        {
            foreach (GameObject r in roots.ToArray())
            {
                try { DestroyNow(r); } catch (Exception e) { Debug.LogException(e); }
            }
            roots.Clear();
            behaviours = new List<MonoBehaviour>();
            toDestroy.Clear();
            invokes.Clear();
            hovered = mouseTarget = null;
        }

        static bool Runnable(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.inScene && mb.gameObject.activeInHierarchy;
        }

        internal static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            MouseEvents();
            behaviours.RemoveAll(b => b.destroyed);
            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour mb in list)
            {
                if (Runnable(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
            }
            foreach (MonoBehaviour mb in list) if (Runnable(mb) && mb.started) Call(mb, "Update");
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.due > Time.time + 1e-4f) continue;
                invokes.Remove(inv);
                if (!inv.target.destroyed) Call(inv.target, inv.method);
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                foreach (Coroutine co in mb.coroutines.ToArray()) if (!co.done && Ready(co)) Step(mb, co);
            }
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runnable(mb) && mb.started) Call(mb, "LateUpdate");
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                try { DestroyNow(o); } catch (Exception e) { Debug.LogException(e); }
            }
            Input.EndFrame();
        }

        /// <summary>OnMouseEnter/Over/Exit/Down/Drag/Up(AsButton) for the collider under the mouse, as Unity sends them;
        /// NGUI's widgets have their own camera and events (UICamera).</summary>
        static void MouseEvents()
        {
            Camera cam = Camera.main;
            GameObject hit = null;
            Vector3 m = Input.mousePosition;
            if (cam != null && m.x >= 0 && m.y >= 0 && m.x <= Screen.width && m.y <= Screen.height)
            {
                foreach (RaycastHit h in Physics.RaycastAll(cam.ScreenPointToRay(m), float.PositiveInfinity, cam.cullingMask & ~(1 << 2)))
                {
                    // Colliders under a UIRoot are passed over and the next hit is taken; Unity's
                    // own OnMouse events make no such exception.
                    if (h.collider.GetComponentInParent<UIRoot>() != null) continue;
                    hit = h.collider.gameObject;
                    break;
                }
            }
            if (hit != hovered)
            {
                if (hovered != null) SendSafe(hovered, "OnMouseExit");
                hovered = hit;
                if (hit != null) SendSafe(hit, "OnMouseEnter");
            }
            if (hovered != null) SendSafe(hovered, "OnMouseOver");
            if (Input.GetMouseButtonDown(0) && hovered != null)
            {
                mouseTarget = hovered;
                SendSafe(mouseTarget, "OnMouseDown");
            }
            else if (mouseTarget != null && Input.GetMouseButton(0)) SendSafe(mouseTarget, "OnMouseDrag");
            if (Input.GetMouseButtonUp(0) && mouseTarget != null)
            {
                GameObject t = mouseTarget;
                mouseTarget = null;
                SendSafe(t, "OnMouseUp");
                if (t == hovered) SendSafe(t, "OnMouseUpAsButton");
            }
        }
    }
}
