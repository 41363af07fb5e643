// Stand-in for NGUI 3.x controls (UIButton, UIToggle, UIInput, UIProgressBar, UIScrollBar, UIPanel,
// UIScrollView, UIRoot, UIEventTrigger, EventDelegate), written from the callers in src/: state only, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A button; only its normal sprite is used. Setting it shows it on the button's UISprite.</summary>
public class UIButton : MonoBehaviour
{
    string mNormalSprite;

    public string normalSprite
    {
        get
        {
            if (string.IsNullOrEmpty(mNormalSprite))
            {
                UISprite sprite = GetComponent<UISprite>();
                if (sprite != null) return sprite.spriteName;
            }
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }
}

/// <summary>A check box. A click (not with the right button) flips it; activeSprite shows the state by its alpha.</summary>
public class UIToggle : MonoBehaviour
{
    /// <summary>The check mark (NGUI sets its alpha to 1 when on, 0 when off).</summary>
    public UIWidget activeSprite;
    /// <summary>The state it takes in Start.</summary>
    public bool startsActive;

    bool mIsActive = true;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else Set(value);
        }
    }

    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled && UICamera.IsColliderEnabled(gameObject) && UICamera.currentTouchID != -2) value = !value;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        }
        else if (mIsActive != state)
        {
            mIsActive = state;
            if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        }
    }
}

/// <summary>A text input. Its label (the field, or the UILabel on the same object) shows the value,
/// or the label's first text (the default text) while the value is empty.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;

    string mValue = "";
    string mDefaultText = "";
    bool mDoInit = true;

    public string value
    {
        get
        {
            Init();
            return mValue;
        }
        set
        {
            Init();
            mValue = value ?? "";
            UpdateLabel();
        }
    }

    void Start()
    {
        Init();
    }

    void Init()
    {
        if (!mDoInit) return;
        if (label == null) label = GetComponent<UILabel>();
        if (label == null) return;
        mDoInit = false;
        mDefaultText = label.text;
    }

    void UpdateLabel()
    {
        if (label == null) return;
        label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }
}

/// <summary>A bar with a value 0..1. Alpha is that of its foreground and background widgets when it has them.</summary>
public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;
    public UIWidget backgroundWidget;

    float mValue = 1f;
    float mAlpha = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }

    public float alpha
    {
        get
        {
            if (foregroundWidget != null) return foregroundWidget.alpha;
            if (backgroundWidget != null) return backgroundWidget.alpha;
            return mAlpha;
        }
        set
        {
            mAlpha = value;
            if (foregroundWidget != null) foregroundWidget.alpha = value;
            if (backgroundWidget != null) backgroundWidget.alpha = value;
        }
    }
}

/// <summary>A scroll bar (a progress bar whose foreground is the handle). Its length is the background's width:
/// dragging the handle along it moves the value (0 at the left end, 1 at the right) and the handle with it.</summary>
public class UIScrollBar : UIProgressBar
{
    void Start()
    {
        if (foregroundWidget == null || backgroundWidget == null) return;
        UIEventListener handle = UIEventListener.Get(foregroundWidget.gameObject);
        // ahead of the handle's own listeners (set in their scripts' Start), so that they read the new value
        handle.onDrag = OnDragHandle + handle.onDrag;
    }

    void OnDragHandle(GameObject go, Vector2 delta)
    {
        float length = backgroundWidget.width;
        value += delta.x / (length * transform.lossyScale.x);
        Transform t = foregroundWidget.transform;
        t.localPosition = new Vector3((value - 0.5f) * length, t.localPosition.y, t.localPosition.z);
    }
}

/// <summary>A clipping panel. Scrolling moves the transform one way and clipOffset the other.</summary>
public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
    /// <summary>Centre x, y and size w, h of the clip area.</summary>
    public Vector4 baseClipRegion;

    /// <summary>Obsolete in late NGUI 3.x; the same as baseClipRegion.</summary>
    public Vector4 clipRange { get { return baseClipRegion; } set { baseClipRegion = value; } }
}

/// <summary>A scrolled panel.</summary>
public class UIScrollView : MonoBehaviour
{
    /// <summary>Back to the start: undo the scrolling kept in the panel's clipOffset.</summary>
    public void ResetPosition()
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel == null) return;
        Vector2 offset = panel.clipOffset;
        transform.localPosition += new Vector3(offset.x, offset.y, 0f);
        panel.clipOffset = Vector2.zero;
    }
}

/// <summary>Root of the NGUI hierarchy; its presence in the parents marks an object as UI.</summary>
public class UIRoot : MonoBehaviour
{
}

/// <summary>Forwards NGUI events to inspector-set callbacks; only the hover ones are used (MouseEnter in the scene).</summary>
public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onHoverOver = new List<EventDelegate>();
    public List<EventDelegate> onHoverOut = new List<EventDelegate>();

    void OnHover(bool isOver)
    {
        if (!UICamera.IsColliderEnabled(gameObject)) return;
        EventDelegate.Execute(isOver ? onHoverOver : onHoverOut);
    }
}

/// <summary>An inspector-set callback: a method without parameters of a MonoBehaviour.</summary>
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public bool Execute()
    {
        if (target == null) return false;
        MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (m == null) return false;
        m.Invoke(target, null);
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray()) if (del != null) del.Execute();
    }
}
