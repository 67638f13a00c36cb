using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays its active children out one after another, in sibling order: downward when Vertical,
/// rightward when Horizontal. The first child sits at padding, each later one a scaled widget size
/// plus gap past the one before it. layoutNow asks for a layout in the next Update; Layout() does it
/// now. With autoSize a parent UIAutoSize is asked to resize afterwards; onFinished runs last.
/// </summary>
public class UILayoutBox : MonoBehaviour
{
    public enum Direction
    {
        Vertical,
        Horizontal,
    }

    public Direction style = Direction.Vertical;
    public float gap;
    public float padding;
    public bool autoSize;
    public VoidEventHandler onFinished;

    protected List<Transform> mChildren = new List<Transform>();
    protected bool mRelayout = true;
    protected bool mCalculatedBounds;
    private Bounds mBounds;

    public bool layoutNow
    {
        set
        {
            if (value)
            {
                mRelayout = true;
            }
        }
    }

    /// <summary>
    /// The children being laid out; when none are held the active direct children are collected in
    /// sibling order.
    /// </summary>
    public List<Transform> children
    {
        get
        {
            if (mChildren.Count == 0)
            {
                Transform t = transform;
                for (int i = 0; i < t.childCount; i++)
                {
                    Transform child = t.GetChild(i);
                    if (child.gameObject.activeSelf)
                    {
                        mChildren.Add(child);
                    }
                }
            }
            return mChildren;
        }
    }

    /// <summary>
    /// Bounds of all widgets under the box, in its own space; measured again after each layout.
    /// </summary>
    public Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform);
                mCalculatedBounds = true;
            }
            return mBounds;
        }
    }

    private void Update()
    {
        if (mRelayout)
        {
            Layout();
        }
    }

    /// <summary>
    /// For example, vertical with padding 0 and gap 5: a first child 40 high at y 0 puts the second
    /// at y -45.
    /// </summary>
    public virtual void Layout()
    {
        mChildren.Clear();
        List<Transform> list = children;
        for (int i = 0; i < list.Count; i++)
        {
            Vector3 pos = list[i].localPosition;
            if (i == 0)
            {
                if (style == Direction.Vertical)
                    pos.y = padding;
                else
                    pos.x = padding;
            }
            else
            {
                Transform previous = list[i - 1];
                Bounds b = NGUIMath.CalculateRelativeWidgetBounds(previous);
                if (style == Direction.Vertical)
                    pos.y = previous.localPosition.y - b.size.y * previous.localScale.y - gap;
                else
                    pos.x = previous.localPosition.x + b.size.x * previous.localScale.x + gap;
            }
            list[i].localPosition = pos;
        }
        mRelayout = false;
        mCalculatedBounds = false;
        if (autoSize)
        {
            UIAutoSize size = NGUITools.FindInParents<UIAutoSize>(gameObject);
            if (size == null)
            {
                autoSize = false;
            }
            else
            {
                size.resizeNow = true;
            }
        }
        if (onFinished != null)
        {
            onFinished();
        }
    }
}
