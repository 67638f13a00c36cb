// Replacement for the NGUI kit: helpers (BetterList, ByteReader, NGUIDebug, NGUIMath, NGUIText, NGUITools, TypewriterEffect).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>A growable array whose items are buffer[0..size).</summary>
public class BetterList<T> : IEnumerable<T>
{
    public T[] buffer;
    public int size;

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length)
        {
            Array.Resize(ref buffer, buffer == null ? 32 : buffer.Length * 2);
        }
        buffer[size++] = item;
    }

    public void Clear()
    {
        size = 0;
    }

    public void Release()
    {
        size = 0;
        buffer = null;
    }

    public bool Contains(T item)
    {
        return IndexOf(item) >= 0;
    }

    public int IndexOf(T item)
    {
        return buffer == null ? -1 : Array.IndexOf(buffer, item, 0, size);
    }

    public bool Remove(T item)
    {
        int i = IndexOf(item);
        if (i < 0)
        {
            return false;
        }
        RemoveAt(i);
        return true;
    }

    public void RemoveAt(int index)
    {
        if (index < 0 || index >= size)
        {
            return;
        }
        --size;
        Array.Copy(buffer, index + 1, buffer, index, size - index);
        buffer[size] = default(T);
    }

    public T[] ToArray()
    {
        T[] items = new T[size];
        if (size > 0)
        {
            Array.Copy(buffer, items, size);
        }
        return items;
    }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < size; ++i)
        {
            yield return buffer[i];
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

/// <summary>Reads a text asset line by line.</summary>
public class ByteReader
{
    private readonly string[] mLines;
    private int mLine;

    public ByteReader(TextAsset asset)
    {
        string text = asset != null ? asset.text ?? "" : "";
        mLines = text.TrimStart('\uFEFF').Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
    }

    public bool canRead
    {
        get { return mLine < mLines.Length; }
    }

    public string ReadLine()
    {
        return canRead ? mLines[mLine++] : null;
    }

    /// <summary>`key = value` lines (both trimmed, "\n" in a value made a line break); blank lines and `//` comments skipped.</summary>
    public Dictionary<string, string> ReadDictionary()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        string line;
        while ((line = ReadLine()) != null)
        {
            string trimmed = line.Trim();
            if (trimmed.Length == 0 || trimmed.StartsWith("//", StringComparison.Ordinal))
            {
                continue;
            }
            int eq = trimmed.IndexOf('=');
            if (eq <= 0)
            {
                continue;
            }
            string key = trimmed.Substring(0, eq).Trim();
            string val = trimmed.Substring(eq + 1).Trim().Replace("\\n", "\n");
            if (key.Length > 0)
            {
                dict[key] = val;
            }
        }
        return dict;
    }
}

/// <summary>On-screen debug text in NGUI; here the engine's log.</summary>
public class NGUIDebug : MonoBehaviour
{
    public static void Log(params object[] objs)
    {
        StringBuilder sb = new StringBuilder();
        if (objs != null)
        {
            for (int i = 0; i < objs.Length; ++i)
            {
                if (i > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(objs[i] != null ? objs[i].ToString() : "null");
            }
        }
        Debug.Log(sb.ToString());
    }
}

public static class NGUIMath
{
    /// <summary>Bounds, in trans's local space, of the enabled widgets on trans and under it (active ones); empty at the origin if none.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        if (trans == null)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }
        UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
        bool any = false;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        foreach (UIWidget w in widgets)
        {
            if (!w.enabled)
            {
                continue;
            }
            Vector4 r = w.localRect;
            Transform wt = w.transform;
            Vector3[] corners =
            {
                new Vector3(r.x, r.y, 0f), new Vector3(r.x, r.w, 0f), new Vector3(r.z, r.w, 0f), new Vector3(r.z, r.y, 0f),
            };
            foreach (Vector3 c in corners)
            {
                Vector3 p = trans.InverseTransformPoint(wt.TransformPoint(c));
                if (!any)
                {
                    min = p;
                    max = p;
                    any = true;
                }
                else
                {
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    /// <summary>Where the pivot sits in a rectangle: x 0 left, 0.5 centre, 1 right; y 0 bottom, 0.5 centre, 1 top.</summary>
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        float x = 0.5f;
        float y = 0.5f;
        if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.BottomLeft)
        {
            x = 0f;
        }
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight)
        {
            x = 1f;
        }
        if (pv == UIWidget.Pivot.BottomLeft || pv == UIWidget.Pivot.Bottom || pv == UIWidget.Pivot.BottomRight)
        {
            y = 0f;
        }
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight)
        {
            y = 1f;
        }
        return new Vector2(x, y);
    }
}

/// <summary>
/// Text measuring with the settings a label loaded (UILabel.UpdateNGUIText). There are no fonts:
/// glyphs are fontSize wide for CJK and other wide characters, half of it otherwise, lines fontSize
/// high, wrapped at rectWidth.
/// </summary>
public static class NGUIText
{
    private static readonly Regex SymbolRegex = new Regex(
        @"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|[0-9a-fA-F]{2}|-|/?[bius]|/?sub|/?sup|/?c|/url|url=[^\]]*)\]");

    public static int fontSize = 16;
    public static int rectWidth = 1000000;
    public static int rectHeight = 1000000;
    public static UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

    /// <summary>
    /// Makes markup in the text show as typed: a zero-width space goes after the '[' of every
    /// markup symbol ([ff0000], [-], [b], [url=..] ...), so it no longer reads as one.
    /// </summary>
    public static string EscapeSymbols(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        return SymbolRegex.Replace(text, m => "[\u200B" + m.Value.Substring(1));
    }

    /// <summary>The text with its markup symbols removed (what a reader of the label sees).</summary>
    public static string StripSymbols(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        return SymbolRegex.Replace(text, "").Replace("\u200B", "");
    }

    private static float GlyphWidth(char c)
    {
        return c >= '\u2E80' ? fontSize : fontSize * 0.5f;
    }

    /// <summary>
    /// Two vertices per character of text (index i: verts[2i] its bottom-left, verts[2i+1] its top-right),
    /// from the top-left corner of the text, y going down negative; indices gets each character's index.
    /// </summary>
    public static void PrintExactCharacterPositions(string text, BetterList<Vector3> verts, BetterList<int> indices)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        float lineHeight = fontSize;
        float x = 0f;
        float y = 0f;
        for (int i = 0; i < text.Length; ++i)
        {
            char c = text[i];
            float w = c == '\n' ? 0f : GlyphWidth(c);
            if (c != '\n' && x > 0f && x + w > rectWidth)
            {
                x = 0f;
                y += lineHeight;
            }
            verts.Add(new Vector3(x, -y - lineHeight, 0f));
            verts.Add(new Vector3(x + w, -y, 0f));
            indices.Add(i);
            if (c == '\n')
            {
                x = 0f;
                y += lineHeight;
            }
            else
            {
                x += w;
            }
        }
    }
}

public static class NGUITools
{
    /// <summary>A new child object of go (same layer, at the origin) holding a new widget T.</summary>
    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        GameObject child = new GameObject(typeof(T).Name);
        child.layer = go.layer;
        Transform t = child.transform;
        t.parent = go.transform;
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        T widget = child.AddComponent<T>();
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
        {
            if (w != widget && w.depth > depth)
            {
                depth = w.depth;
            }
        }
        widget.depth = depth + 1;
        return widget;
    }

    /// <summary>The first T on go or on one of its parents, else null.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    /// <summary>A random integer from min to max, both included.</summary>
    public static int RandomRange(int min, int max)
    {
        if (min == max)
        {
            return min;
        }
        return UnityEngine.Random.Range(min, max + 1);
    }
}

/// <summary>Types a label's text out letter by letter in NGUI; here the text shows at once.</summary>
public class TypewriterEffect : MonoBehaviour
{
}
