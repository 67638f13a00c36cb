/*
 * Replaces #name# tags in a UILabel's text with runs of blank spaces and places a sprite, named by
 * the text between the hashes, over each blank. Refresh strips color and link markup so it can
 * measure character positions with NGUIText. It finds each tag's placeholder by index, converts
 * that point from the label's top-left into the label's pivot space and hands it to CreateFace.
 * Sprites are children of the label and are destroyed and rebuilt on every Refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

[RequireComponent(typeof(UILabel))]
public class UIAddSpriteAtLabel : MonoBehaviour
{
    /// <summary>
    /// Font size that maps to a sprite scale of 2; fontSize 22 gives mScale 22 / 45 * 2 ≈ 0.98.
    /// </summary>
    private const float WIDTH = 45;
    private const string regex = "\\#\\S+?\\#";
    /// <summary>
    /// Same length as blank, so indices found on this placeholder match the blanked text that is
    /// measured.
    /// </summary>
    private const string imgStr = "#---#";
    private const string blank = "     ";
    /// <summary>
    /// 存储title标记，包括"[123456]"、"[url="、"|...]" 以及 "[-]"
    /// 用于修正精确定位（title占用字符，但没有实际宽度）
    /// </summary>
    private const string clearRegex = "\\[[0-9a-fA-F]{6}\\]|\\[url=|\\|\\S+\\]|\\[-\\]";


    public bool refreshOnStart = true;
    /// <summary>
    /// 图片缩放比
    /// </summary>
    public float spriteScale = 0.7f;

    /// <summary>
    /// 图片偏移
    /// </summary>
    public Vector2 spriteOffset;

    private float mScale;
    private string mText;
    private string mSourceText;
    private string mShownText;
    private UILabel mLabel;
    private List<GameObject> mSprites;
    /// <summary>
    /// Static, so the prefab is loaded once and shared by every instance.
    /// </summary>
    static GameObject mPrefab = null;

    // Use this for initialization
    private void Start()
    {

        if (refreshOnStart)
        {
            Refresh();
        }
    }

    [ContextMenu("Execute")]
    public virtual void Refresh()
    {

        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
        }
        if (mPrefab == null)
        {
            mPrefab = AssetManager.LoadAtControls("LabelSprite");
        }

        mScale = mLabel.fontSize / WIDTH * 2;

        if (mSprites == null)
        {
            mSprites = new List<GameObject>();
        }
        else
        {
            for (int i = 0; i < mSprites.Count; i++)
            {
                // Old sprites are destroyed first so repeated calls do not stack sprites; this
                // happens even when the new text turns out to have no tags.
                GameObject.Destroy(mSprites[i]);
            }
            mSprites.Clear();
        }

        string source = mLabel.text;
        if (mShownText != null && source == mShownText)
        {
            // The label still shows the blanked text from an earlier call; use the tagged text.
            source = mSourceText;
        }
        mText = source;
        // Markup is removed before matching so match indices count only characters that are drawn.
        mText = Regex.Replace(mText, clearRegex, string.Empty);
        var matches = Regex.Matches(mText, regex);
        if (matches.Count <= 0)
        {
            // With no tags, the label text and the stored source are left as they are.
            return;
        }

        mText = Regex.Replace(mText, regex, imgStr);
        // matches and matches1 come from the same tag-free text with one placeholder per tag, so
        // entry i in each refers to the same tag.
        var matches1 = Regex.Matches(mText, regex);
        // The shown text keeps the markup from source; only the tags become blanks.
        mLabel.text = Regex.Replace(source, regex, blank);
        mSourceText = source;
        mShownText = mLabel.text;
        // Loads the label's font settings into NGUIText, which PrintExactCharacterPositions
        // measures with.
        mLabel.UpdateNGUIText();

        mText = Regex.Replace(mText, regex, blank);

        BetterList<Vector3> verts = new BetterList<Vector3>();
        // Two vertices are read per character, so character k's vertices sit at 2k and 2k+1.
        NGUIText.PrintExactCharacterPositions(mText, verts, new BetterList<int>());

        float offsetX;
        float offsetY;
        float offsetX2;
        float offsetY2;
        // Shifts x right by three quarters of the font size; fontSize 20 gives 15.
        float offsetLeft = mLabel.fontSize * 0.75f;

        // For the five-character placeholder charOffset is 0, so vec2 is vertex 2*Index+5, the
        // second vertex of the middle character; a four-character placeholder would use 2*Index+3.
        int charOffset = imgStr.Length % 2 == 0 ? 1 : 0;

        //锚点归一计算
        for (int i = 0; i < matches1.Count; i++)
        {
            var vec1 = verts[matches1[i].Index * 2];
            var vec2 = verts[matches1[i].Index * 2 + imgStr.Length - charOffset];
            offsetX2 = offsetX = vec1.x + offsetLeft;
            // y is the midpoint between the first vertex and that middle-character vertex.
            offsetY2 = offsetY = (vec1.y + vec2.y) / 2.0f;
            // Measured points are relative to the label's top-left, and each case shifts by width
            // and height to the pivot. With Center, width 200 and height 40, a point (30, -10)
            // becomes (-70, 10).
            switch (mLabel.pivot)
            {
                case UIWidget.Pivot.Center:
                    offsetX2 = offsetX - mLabel.width / 2.0f;
                    offsetY2 = offsetY + mLabel.height / 2.0f;
                    break;
                case UIWidget.Pivot.Left:
                    offsetX2 = offsetX;
                    offsetY2 = offsetY + mLabel.height / 2.0f;
                    break;
                case UIWidget.Pivot.Right:
                    offsetX2 = offsetX - mLabel.width;
                    offsetY2 = offsetY + mLabel.height / 2.0f;
                    break;
                case UIWidget.Pivot.Top:
                    offsetX2 = offsetX - mLabel.width / 2.0f;
                    offsetY2 = offsetY;
                    break;
                case UIWidget.Pivot.Bottom:
                    offsetX2 = offsetX - mLabel.width / 2.0f;
                    offsetY2 = offsetY + mLabel.height;
                    break;
                case UIWidget.Pivot.TopLeft:
                    offsetX2 = offsetX;
                    offsetY2 = offsetY;
                    break;
                case UIWidget.Pivot.BottomLeft:
                    offsetX2 = offsetX;
                    offsetY2 = offsetY + mLabel.height;
                    break;
                case UIWidget.Pivot.TopRight:
                    offsetX2 = offsetX - mLabel.width;
                    offsetY2 = offsetY;
                    break;
                case UIWidget.Pivot.BottomRight:
                    offsetX2 = offsetX - mLabel.width;
                    offsetY2 = offsetY + mLabel.height;
                    break;
            }
            // matches[i].Value is the full tag including both hashes.
            CreateFace(offsetX2, offsetY2, matches[i].Value);
        }
    }

    private void CreateFace(float x, float y, string id)
    {

        var obj = Instantiate(mPrefab) as GameObject;
        obj.transform.parent = mLabel.transform;
        // Scale is mScale times spriteScale; mScale 0.98 with the default 0.7 gives about 0.68.
        obj.transform.localScale = Vector3.one * mScale * spriteScale;
        obj.transform.localPosition = new Vector3(x + spriteOffset.x, y + spriteOffset.y);
        mSprites.Add(obj);

        UISprite mSprite = obj.GetComponent<UISprite>();
        // Drops the first and last character, so "#smile#" gives "smile".
        mSprite.spriteName = id.Substring(1, id.Length - 2);
        // Uses the label's depth.
        mSprite.depth = mLabel.depth;
    }
}
