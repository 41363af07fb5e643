// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// plain, single-threaded, following Unity 5.4's documented behaviour for the members the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        static int nextId = 1;
        readonly int id = nextId++;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Copies an asset or a scene object: a deep copy of a GameObject and its children.</summary>
        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null) return original.CloneAsset();
            GameObject copy = Player.CloneHierarchy(go != null ? go : comp.gameObject);
            copy.name = (go != null ? go.name : comp.gameObject.name) + "(Clone)";
            Player.AddToScene(copy);
            if (go != null) return copy;
            return copy.GetComponent(comp.GetType());
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            Object copy = Instantiate(original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object obj) { Player.Destroy(obj); }
        /// <summary>
        /// The delay is ignored, so this destroys the object just as Destroy(obj) does, unlike
        /// Unity, which waits t seconds first.
        /// </summary>
        public static void Destroy(Object obj, float t) { Player.Destroy(obj); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool inScene;
        internal Transform transformValue;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transformValue = new Transform();
            transformValue.Attach(this);
            components.Add(transformValue);
            Player.AddToScene(this);
        }
        /// <summary>An object outside the scene (an asset, or one the loader fills before it starts the scene).</summary>
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            transformValue = new Transform();
            transformValue.Attach(this);
            components.Add(transformValue);
        }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy); }
        }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            Player.version++;
            List<Behaviour> before = Player.EnabledBehaviours(this);
            activeSelfValue = value;
            if (!inScene) return;
            if (value) Player.Activate(this);
            else Player.Deactivate(before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            if (c is MonoBehaviour) Serialized(c);
            c.Attach(this);
            Player.version++;
            components.Add(c);
            if (inScene && activeInHierarchy) Player.Awaken(c);
            return c;
        }

        /// <summary>Unity's serializer gives a script's public strings and lists empty values, not null.</summary>
        static void Serialized(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.DeclaringType.Assembly == typeof(GameObject).Assembly || f.IsInitOnly || f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : class
        {
            List<T> list = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T) list.Add(c as T);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() where T : class { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) where T : class
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : null;
        }
        public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list) where T : class
        {
            if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
            foreach (Component c in go.components) if (!c.destroyed && c is T) list.Add(c as T);
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        /// <summary>Calls the method of that name (public or not) on every MonoBehaviour of this object; an exception is logged.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                MethodInfo m = Player.FindMessage(mb.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Finds an active object by name, or by a '/' path ending in that name.</summary>
        public static GameObject Find(string name)
        {
            return Player.Find(name, false);
        }
    }

    public class Component : Object
    {
        GameObject owner;
        internal void Attach(GameObject go) { owner = go; }
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner == null ? null : owner.transform; } }
        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set { if (owner == null) base.name = value; else owner.name = value; }
        }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() where T : class { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() where T : class { return owner.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public bool CompareTag(string t) { return owner.tag == t; }

        /// <summary>A copy for Instantiate; MonoBehaviour resets its run state.</summary>
        internal virtual Component CloneFor(GameObject go)
        {
            // MemberwiseClone shares reference fields such as lists and arrays with the original,
            // unlike Unity's Instantiate, which gives the copy its own copies of serialized lists
            // and arrays.
            Component c = (Component)MemberwiseClone();
            c.owner = go;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && gameObject != null && gameObject.inScene && gameObject.activeInHierarchy)
                {
                    if (value) Player.Awaken(mb);
                    else Player.Disable(mb);
                }
            }
        }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string methodName;
        internal object waitingOn;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.stack.Push(routine);
            string n = routine.GetType().Name;
            co.methodName = n.StartsWith("<") && n.IndexOf('>') > 0 ? n.Substring(1, n.IndexOf('>') - 1) : n;
            coroutines.Add(co);
            Player.Step(this, co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Player.FindMessage(GetType(), methodName, null);
            // A name with no matching method leaves m null here, so the call throws, unlike Unity,
            // which logs that the coroutine could not be started.
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopCoroutine(string methodName)
        {
            // Here this matches the iterator's method name of every coroutine, including ones
            // started with an IEnumerator, unlike Unity, where StopCoroutine(string) stops only
            // coroutines started by name.
            foreach (Coroutine co in coroutines.ToArray()) if (co.methodName == methodName) { co.done = true; coroutines.Remove(co); }
        }
        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            coroutines.Remove(routine);
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines) co.done = true;
            coroutines.Clear();
        }
        public void Invoke(string methodName, float time) { Player.AddInvoke(this, methodName, time); }
        public void CancelInvoke() { Player.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Player.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return Player.IsInvoking(this, methodName); }

        internal override Component CloneFor(GameObject go)
        {
            MonoBehaviour mb = (MonoBehaviour)base.CloneFor(go);
            mb.awoken = mb.started = mb.onEnableCalled = false;
            mb.coroutines = new List<Coroutine>();
            return mb;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
