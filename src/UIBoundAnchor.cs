/*
 * Places the object at an edge, a corner or the center of the widget bounds measured across its
 * parent, then adds offset. This happens once at Start or on demand from the context menu, and the
 * component turns itself off after the Start placement.
 */
using UnityEngine;

public class UIBoundAnchor : MonoBehaviour 
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
        OnlyTop,
        OnlyBottom,
        OnlyLeft,
        OnlyRight,
    }

    public Side side = Side.Top;
    public Vector2 offset = new Vector2();

    private void Start ()
    {
        Reposition();
        enabled = false;
	}

    [ContextMenu("Execute")]
    public void Reposition()
    {
        if (!Application.isPlaying)
        {
            Config.RealHeight = 1136f;
        }

        // The bounds cover the parent and its child widgets in the parent's local space, which is
        // the same space as localPosition.
        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(transform.parent);
        Rect newBound = new Rect(bound.min.x, bound.min.y, bound.size.x, bound.size.y);
        float centerX = (newBound.xMin + newBound.xMax) * 0.5f;
        float centerY = (newBound.yMin + newBound.yMax) * 0.5f;
        Vector3 platform = transform.localPosition;

        // The Only sides set just one axis: OnlyTop and OnlyBottom leave x as it was, and OnlyLeft
        // and OnlyRight leave y.
        if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft || side == Side.OnlyLeft)
        {
            platform.x = newBound.xMin;
        }
        else if (side == Side.BottomRight || side == Side.Right || side == Side.TopRight || side == Side.OnlyRight)
        {
            platform.x = newBound.xMax;
        }
        else if (side == Side.Top || side == Side.Center || side == Side.Bottom)
        {
            platform.x = centerX;
        }

        if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight || side == Side.OnlyTop)
        {
            platform.y = newBound.yMax;
        }
        else if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight || side == Side.OnlyBottom)
        {
            platform.y = newBound.yMin;
        }
        else if (side == Side.Left || side == Side.Center || side == Side.Right)
        {
            platform.y = centerY;
        }
        // For example, bounds from (-100,-50) to (300,150) with TopRight and offset (-10,-10) give
        // a position of (290,140).
        platform.x += offset.x;
        platform.y += offset.y;

        transform.localPosition = platform;
    }
}
