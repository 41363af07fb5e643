// Stand-in for NGUI 3.x tweens and helpers (UITweener, TweenScale, NGUITools), written from the callers in src/.
using UnityEngine;

/// <summary>Base of NGUI tweens: moves a factor 0..1 over duration seconds (linear) and samples the tween with it.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Style style = Style.Once;
    public float duration = 1f;

    float mFactor;
    float mDirection = 1f;

    /// <summary>The current factor, 0 (from) .. 1 (to).</summary>

    void Start()
    {
        Update();
    }

    void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1000f;
        mFactor += mDirection * step;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
                mDirection = -1f;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= (float)System.Math.Floor(mFactor);
                mDirection = 1f;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor);
            enabled = false;
            return;
        }
        OnUpdate(mFactor);
    }

    /// <summary>Applies the tween at factor (0 = from, 1 = to).</summary>
    protected abstract void OnUpdate(float factor);
}

/// <summary>Scales the transform between from and to.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

/// <summary>NGUI's helper functions.</summary>
public static class NGUITools
{
    /// <summary>Destroys every child of t (detached first, as NGUI does, so childCount drops at once).</summary>
    public static void DestroyChildren(this Transform t)
    {
        while (t.childCount != 0)
        {
            Transform child = t.GetChild(0);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }
}
