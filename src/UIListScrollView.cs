using UnityEngine;

/// <summary>
/// Scroll view whose content size the list layouts give it: once CustomBounds is set, bounds
/// returns it instead of measuring the widgets (a pooled list has rows only for what is in view).
/// </summary>
public class UIListScrollView : UIScrollView
{
    private Bounds mCustomBounds;
    private bool mHasCustomBounds;

    public Bounds CustomBounds
    {
        get { return mCustomBounds; }
        set
        {
            mCustomBounds = value;
            mHasCustomBounds = true;
        }
    }

    public override Bounds bounds
    {
        get { return mHasCustomBounds ? mCustomBounds : base.bounds; }
    }
}
