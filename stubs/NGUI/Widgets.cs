// Stand-in for NGUI 3.x widgets (UIWidget, UIBasicSprite, UISprite, UILabel, UITexture, NGUIText),
// written from the callers in src/: widgets only keep their state; nothing is drawn.
using UnityEngine;

/// <summary>Base of every NGUI widget: size, colour, depth.</summary>
public class UIWidget : MonoBehaviour
{
    protected Color mColor = Color.white;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth = 0;

    public Color color { get { return mColor; } set { mColor = value; } }

    /// <summary>NGUI: the widget's alpha is its colour's alpha.</summary>
    public float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; mColor = c; }
    }

    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
}

/// <summary>Common base of UISprite and UITexture.</summary>
public class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
    }

    protected Type mType = Type.Simple;

    public Type type { get { return mType; } set { mType = value; } }
}

/// <summary>A sprite from an atlas, known by its name.</summary>
public class UISprite : UIBasicSprite
{
    string mSpriteName;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

/// <summary>A widget showing a whole texture.</summary>
public class UITexture : UIBasicSprite
{
    Texture mTexture;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

/// <summary>A text widget.</summary>
public class UILabel : UIWidget
{
    string mText = "";
    int mFontSize = 16;
    NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;

    /// <summary>NGUI keeps "" for null.</summary>
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
    public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }
}

/// <summary>NGUI's text helper; only its alignment enum is used.</summary>
public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }
}
