// Replacement for the NGUI kit: the widget classes (UIRect, UIWidget, sprites, textures, labels, panels, atlases). Nothing is drawn; widgets keep their state.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>Base of widgets and panels: something with an alpha.</summary>
public class UIRect : MonoBehaviour
{
    private float mAlpha = 1f;

    public virtual float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }
}

/// <summary>A rectangle of width x height placed around its transform by its pivot, with a colour.</summary>
public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    private Color mColor = Color.white;
    private int mWidth = 100;
    private int mHeight = 100;
    private int mDepth;
    private Pivot mPivot = Pivot.Center;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    /// <summary>The colour's alpha.</summary>
    public override float alpha
    {
        get { return mColor.a; }
        set
        {
            Color c = mColor;
            c.a = Mathf.Clamp01(value);
            mColor = c;
        }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value < 2 ? 2 : value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value < 2 ? 2 : value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    /// <summary>Snaps the position to whole pixels (texture-backed widgets also take their texture's size).</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(System.MathF.Round(pos.x), System.MathF.Round(pos.y), System.MathF.Round(pos.z));
    }

    /// <summary>The widget's rectangle in its own local space: (xMin, yMin, xMax, yMax).</summary>
    internal Vector4 localRect
    {
        get
        {
            Vector2 po = NGUIMath.GetPivotOffset(mPivot);
            float x0 = -po.x * mWidth;
            float y0 = -po.y * mHeight;
            return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
        }
    }
}

public class UIBasicSprite : UIWidget
{
}

public class UISprite : UIBasicSprite
{
    private UIAtlas mAtlas;
    private string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UITexture : UIBasicSprite
{
    private Texture mTexture;
    private Material mMaterial;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public Material material
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }

    /// <summary>Takes the texture's size when there is one.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mTexture != null && mTexture.width > 0 && mTexture.height > 0)
        {
            SetDimensions(mTexture.width, mTexture.height);
        }
    }
}

/// <summary>
/// A text widget. The text keeps NGUI markup ([ff0000]..[-], [url=..]..[/url], [b] ...) as given;
/// NGUIText.StripSymbols gives the plain text a reader sees.
/// </summary>
public class UILabel : UIWidget
{
    private static readonly Regex UrlRegex = new Regex(@"\[url=([^\]]*)\]", RegexOptions.IgnoreCase);

    private string mText = "";
    private int mFontSize = 16;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = value < 1 ? 1 : value; }
    }

    /// <summary>Loads this label's settings (font size, region, pivot) into NGUIText for measuring.</summary>
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mFontSize;
        NGUIText.rectWidth = width;
        NGUIText.rectHeight = height;
        NGUIText.pivot = pivot;
    }

    /// <summary>
    /// The link under a point: nothing is laid out here, so a touch anywhere on the label counts as a
    /// touch on its (first) [url=...] link; null when the text has no link.
    /// </summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Match m = UrlRegex.Match(mText);
        return m.Success ? m.Groups[1].Value : null;
    }
}

/// <summary>
/// A panel: alpha and depth for its widgets, and an optional clip region (baseClipRegion: centre
/// x,y and size z,w in local space) shifted by clipOffset.
/// </summary>
public class UIPanel : UIRect
{
    private int mDepth;

    public Vector4 baseClipRegion;
    public Vector2 clipOffset;

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>The clip region's size, or the screen's when the panel doesn't clip.</summary>
    public Vector2 GetViewSize()
    {
        if (baseClipRegion.z > 0f && baseClipRegion.w > 0f)
        {
            return new Vector2(baseClipRegion.z, baseClipRegion.w);
        }
        return new Vector2(Screen.width, Screen.height);
    }

    /// <summary>Corners of the visible area in world space: bottom-left, top-left, top-right, bottom-right.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector2 size = GetViewSize();
            float cx = baseClipRegion.x + clipOffset.x;
            float cy = baseClipRegion.y + clipOffset.y;
            float x0 = cx - size.x * 0.5f, x1 = cx + size.x * 0.5f;
            float y0 = cy - size.y * 0.5f, y1 = cy + size.y * 0.5f;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(x0, y0, 0f)),
                t.TransformPoint(new Vector3(x0, y1, 0f)),
                t.TransformPoint(new Vector3(x1, y1, 0f)),
                t.TransformPoint(new Vector3(x1, y0, 0f)),
            };
        }
    }
}

public class UISpriteData
{
    public string name = "Sprite";
}

/// <summary>A sprite atlas: only the list of sprite names (no art).</summary>
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
}
