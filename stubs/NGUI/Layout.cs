// Replacement for the NGUI kit: layout and scrolling (UIGrid, UITable, UIScrollView, UICenterOnChild, SpringPanel, UIRoot).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places its children in cells: child i (in child order, or by name with Alphabetic sorting;
/// inactive ones skipped while hideInactive) goes to column i % maxPerLine, row i / maxPerLine
/// (maxPerLine 0 = one line), at (col * cellWidth, -row * cellHeight) for Horizontal, with rows and
/// columns swapped for Vertical. Repositions at Start and in the Update after repositionNow is set.
/// </summary>
public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    private bool mReposition;

    public bool repositionNow
    {
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    public List<Transform> GetChildList()
    {
        List<Transform> children = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf)
            {
                children.Add(child);
            }
        }
        if (sorting == Sorting.Alphabetic)
        {
            children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        }
        return children;
    }

    public virtual void Reposition()
    {
        mReposition = false;
        List<Transform> children = GetChildList();
        for (int i = 0; i < children.Count; ++i)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int pos = maxPerLine > 0 ? i % maxPerLine : i;
            Transform t = children[i];
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * pos, -cellHeight * line, z)
                : new Vector3(cellWidth * line, -cellHeight * pos, z);
        }
    }

    protected void Start()
    {
        Reposition();
        enabled = false;
    }

    protected void Update()
    {
        if (mReposition)
        {
            Reposition();
        }
        enabled = false;
    }
}

/// <summary>Stacks its children downwards, each below the bounds of the one before (plus padding).</summary>
public class UITable : UIWidgetContainer
{
    public Vector2 padding;
    public bool hideInactive = true;

    private bool mReposition;

    public bool repositionNow
    {
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    public void Reposition()
    {
        mReposition = false;
        Transform t = transform;
        float y = 0f;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (hideInactive && !child.gameObject.activeSelf)
            {
                continue;
            }
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(child);
            Vector3 pos = child.localPosition;
            // Put the top of the child's bounds at y (its left edge at padding.x).
            child.localPosition = new Vector3(padding.x - b.min.x, y - padding.y - b.max.y, pos.z);
            y -= b.size.y + padding.y * 2f;
        }
    }

    protected void Start()
    {
        Reposition();
        enabled = false;
    }

    protected void Update()
    {
        if (mReposition)
        {
            Reposition();
        }
        enabled = false;
    }
}

/// <summary>
/// A scrolled area: the UIPanel on the same object clips, and scrolling moves this transform while
/// moving the panel's clipOffset the other way (so the clip window stays put on screen). bounds are
/// those of the widgets under it, relative to it. Drags come from UIDragScrollView (Drag, Press);
/// when a drag ends the content is pulled back inside the clip region and onStoppedMoving runs.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public bool restrictWithinPanel = true;
    public OnDragNotification onStoppedMoving;

    private UIPanel mPanel;
    private Bounds mBounds;
    private bool mCalculatedBounds;
    private bool mDragging;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    public bool canMoveHorizontally
    {
        get { return movement != Movement.Vertical; }
    }

    public bool canMoveVertically
    {
        get { return movement != Movement.Horizontal; }
    }

    public virtual Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform);
            }
            return mBounds;
        }
    }

    public void InvalidateBounds()
    {
        mCalculatedBounds = false;
    }

    /// <summary>Shows the content from its contentPivot corner (top-left by default).</summary>
    public void ResetPosition()
    {
        mCalculatedBounds = false;
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y, false);
        SetDragAmount(pv.x, 1f - pv.y, true);
    }

    /// <summary>
    /// Scrolls to a fraction of the scrollable range: x 0 = left edge shown, 1 = right edge; y 0 = top
    /// edge shown, 1 = bottom. With updateScrollbars only the clip offset is set (no scrollbars here).
    /// </summary>
    public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null)
        {
            return;
        }
        DisableSpring();
        Bounds b = bounds;
        if (b.min.x == b.max.x || b.min.y == b.max.y)
        {
            return;
        }
        Vector2 view = p.GetViewSize();
        float hx = view.x * 0.5f;
        float hy = view.y * 0.5f;
        float left = b.min.x + hx;
        float right = b.max.x - hx;
        float bottom = b.min.y + hy;
        float top = b.max.y - hy;
        float ox = left + (right - left) * x;
        float oy = top + (bottom - top) * y;
        Vector4 cr = p.baseClipRegion;
        float cx = cr.x + p.clipOffset.x;
        float cy = cr.y + p.clipOffset.y;
        if (!updateScrollbars)
        {
            Vector3 pos = transform.localPosition;
            if (canMoveHorizontally)
            {
                pos.x += cx - ox;
            }
            if (canMoveVertically)
            {
                pos.y += cy - oy;
            }
            transform.localPosition = pos;
        }
        if (canMoveHorizontally)
        {
            cx = ox;
        }
        if (canMoveVertically)
        {
            cy = oy;
        }
        p.clipOffset = new Vector2(cx - cr.x, cy - cr.y);
    }

    /// <summary>Moves the content by relative while the clip window stays where it is.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
        UIPanel p = panel;
        if (p != null)
        {
            p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
        }
    }

    /// <summary>A drag step along the axes this view moves on.</summary>
    public void Drag(Vector2 delta)
    {
        if (!mDragging)
        {
            mDragging = true;
            DisableSpring();
        }
        MoveRelative(new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f));
    }

    /// <summary>Touch down/up; the release after a drag ends it.</summary>
    public void Press(bool pressed)
    {
        if (pressed || !mDragging)
        {
            return;
        }
        mDragging = false;
        if (restrictWithinPanel)
        {
            RestrictWithinBounds(true);
        }
        if (onStoppedMoving != null)
        {
            onStoppedMoving();
        }
    }

    /// <summary>Pulls the content back so that it fills the clip region from its top/left edge; true if it moved.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel p = panel;
        if (p == null)
        {
            return false;
        }
        Bounds b = bounds;
        Vector2 view = p.GetViewSize();
        float cx = p.baseClipRegion.x + p.clipOffset.x;
        float cy = p.baseClipRegion.y + p.clipOffset.y;
        float dx = Constrain(b.min.x, b.max.x, cx - view.x * 0.5f, cx + view.x * 0.5f, true);
        float dy = Constrain(b.min.y, b.max.y, cy - view.y * 0.5f, cy + view.y * 0.5f, false);
        Vector3 offset = new Vector3(canMoveHorizontally ? dx : 0f, canMoveVertically ? dy : 0f, 0f);
        if (offset.x == 0f && offset.y == 0f)
        {
            return false;
        }
        MoveRelative(offset);
        return true;
    }

    private static float Constrain(float min, float max, float clipMin, float clipMax, bool fromMin)
    {
        if (max - min <= clipMax - clipMin)
        {
            return fromMin ? clipMin - min : clipMax - max;
        }
        if (min > clipMin)
        {
            return clipMin - min;
        }
        if (max < clipMax)
        {
            return clipMax - max;
        }
        return 0f;
    }

    private void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null)
        {
            sp.enabled = false;
        }
    }
}

/// <summary>Of its children, the one nearest the centre of the panel above it (or the first active one).</summary>
public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject
    {
        get
        {
            Transform t = transform;
            UIPanel p = NGUITools.FindInParents<UIPanel>(gameObject);
            GameObject best = null;
            float bestDistance = float.MaxValue;
            Vector3 centre = Vector3.zero;
            if (p != null)
            {
                Vector3[] corners = p.worldCorners;
                centre = Vector3.Lerp(corners[0], corners[2], 0.5f);
            }
            for (int i = 0; i < t.childCount; ++i)
            {
                Transform child = t.GetChild(i);
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }
                if (p == null)
                {
                    return child.gameObject;
                }
                float d = Vector3.Distance(child.position, centre);
                if (d < bestDistance)
                {
                    bestDistance = d;
                    best = child.gameObject;
                }
            }
            return best;
        }
    }
}

/// <summary>
/// Moves an object (a scroll view's panel) towards target with a spring of the given strength, each
/// frame, moving the panel's clipOffset the other way; on arrival it stops and calls onFinished.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    protected void Update()
    {
        Advance(Time.deltaTime);
    }

    /// <summary>One step: the remaining distance shrinks by strength per mille for each millisecond.</summary>
    public void Advance(float deltaTime)
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        float ms = System.MathF.Round(System.Math.Min(deltaTime, 1f) * 1000f);
        float keep = System.MathF.Pow(System.Math.Max(0f, 1f - 0.001f * strength), ms);
        Vector3 after = target + (before - target) * keep;
        bool arrived = (after - target).magnitude < 0.1f;
        if (arrived)
        {
            after = target;
        }
        t.localPosition = after;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null)
        {
            Vector3 moved = after - before;
            p.clipOffset = new Vector2(p.clipOffset.x - moved.x, p.clipOffset.y - moved.y);
        }
        if (arrived)
        {
            enabled = false;
            if (onFinished != null)
            {
                OnFinished call = onFinished;
                call();
            }
        }
    }
}

/// <summary>A UI root; UIRoot.list holds the enabled ones, oldest first.</summary>
public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    protected void OnEnable()
    {
        list.Add(this);
    }

    protected void OnDisable()
    {
        list.Remove(this);
    }
}
