// Stand-in for NGUI 3.x event delivery (UICamera, UIEventListener), written from the callers in src/.
// As in NGUI, UICamera sends messages (OnHover, OnPress, OnClick, OnDoubleClick, OnDragStart, OnDrag,
// OnDragEnd) to the object under the pointer and UIEventListener turns them into delegate calls.
// There is no ray casting: the host says which object is under the pointer through the Simulate* methods.
using UnityEngine;

/// <summary>Delivers NGUI events to UI objects.</summary>
public class UICamera : MonoBehaviour
{
    /// <summary>The touch of the current event: -1 left, -2 right, -3 middle mouse button.</summary>
    public static int currentTouchID = -100;

    static GameObject mHover;

    /// <summary>The object under the mouse. Setting it sends OnHover(false) to the old one and OnHover(true) to the new one.</summary>
    public static GameObject hoveredObject
    {
        get { return mHover; }
        set
        {
            if (mHover == value) return;
            if (mHover != null) Notify(mHover, "OnHover", false);
            mHover = value;
            if (mHover != null) Notify(mHover, "OnHover", true);
        }
    }

    /// <summary>Sends a message to an active object.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>NGUI's listeners and toggles ignore events while the object's collider is missing or off.</summary>
    internal static bool IsColliderEnabled(GameObject go)
    {
        Collider c = go.GetComponent<Collider>();
        return c != null && c.enabled;
    }

    // ---- host entry points (what NGUI would send for a real mouse) ----

    /// <summary>Mouse button down and up on go (touchID -1 left, -2 right): OnPress(true), OnPress(false), OnClick.</summary>
    public static void SimulateClick(GameObject go, int touchID)
    {
        currentTouchID = touchID;
        Notify(go, "OnPress", true);
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
    }

    /// <summary>Two left clicks in quick succession: NGUI sends the second click's OnClick, then OnDoubleClick.</summary>
    public static void SimulateDoubleClick(GameObject go)
    {
        SimulateClick(go, -1);
        SimulateClick(go, -1);
        Notify(go, "OnDoubleClick", null);
    }

    /// <summary>The mouse enters (on) or leaves (off) go.</summary>
    public static void SimulateHover(GameObject go, bool on)
    {
        currentTouchID = -1;
        if (on) hoveredObject = go;
        else if (mHover == go) hoveredObject = null;
        else Notify(go, "OnHover", false);
    }

    /// <summary>A left drag starting on go and moving by delta (no click follows a drag).</summary>
    public static void SimulateDrag(GameObject go, Vector2 delta)
    {
        currentTouchID = -1;
        Notify(go, "OnPress", true);
        Notify(go, "OnDragStart", null);
        Notify(go, "OnDrag", delta);
        Notify(go, "OnDragEnd", null);
        Notify(go, "OnPress", false);
    }

    /// <summary>Text typed into the UIInput on go (replaces its value).</summary>
    public static void SimulateType(GameObject go, string text)
    {
        currentTouchID = -1;
        UIInput input = go.GetComponent<UIInput>();
        if (input != null) input.value = text;
    }
}

/// <summary>Turns the messages UICamera sends to its object into delegate calls.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick() { if (UICamera.IsColliderEnabled(gameObject) && onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (UICamera.IsColliderEnabled(gameObject) && onDoubleClick != null) onDoubleClick(gameObject); }
    void OnHover(bool isOver) { if (UICamera.IsColliderEnabled(gameObject) && onHover != null) onHover(gameObject, isOver); }
    void OnPress(bool isPressed) { if (UICamera.IsColliderEnabled(gameObject) && onPress != null) onPress(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    /// <summary>The listener on go, added if there is none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
