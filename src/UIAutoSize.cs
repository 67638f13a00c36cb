/*
 * Resizes its own UIWidget along one axis to the measured widget bounds under baseTransform plus
 * gap, then can ask the nearest parent UILayoutBox to lay out again. Requests made through
 * resizeNow are batched into a single Resize in the next LateUpdate.
 */
using UnityEngine;

public class UIAutoSize : MonoBehaviour 
{
    public enum Direction
    {
        Horizontal,
        vertical,
    }

	public Transform baseTransform;
    public Direction style = Direction.vertical;
    public float gap;
    public bool autoLayout;
    private bool mResize = false;

	/// <summary>
	/// Runs once per request and then turns the component off, so several requests in one frame
	/// cost only one resize.
	/// </summary>
	private void LateUpdate ()
    {
        if (mResize)
        {
            Resize();
        }
        enabled = false;
	}

    public bool resizeNow
    {
        set
        {
            if (value)
            {
                mResize = true;
                enabled = true;
            }
        }
    }

    [ContextMenu("Execute")]
    public void Resize()
    {
        UIWidget selfWidget = GetComponent<UIWidget>();
        if (selfWidget != null)
        {
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(baseTransform);
            if (style == Direction.vertical)
            {
                // The result is truncated to int: 123.7 tall with a gap of 10 gives 133.
                selfWidget.height = (int)(bounds.size.y + gap);
            }
            else
            {
                selfWidget.width = (int)(bounds.size.x + gap);    
            }
        }

        if (autoLayout)
        {
            UILayoutBox layout = NGUITools.FindInParents<UILayoutBox>(gameObject); 
            if (layout == null)
            {
                // With no parent layout box, the flag is cleared so later resizes stop searching
                // for one.
                autoLayout = false;
                return;
            }
            else layout.layoutNow = true;
        }
        mResize = false;
    }
}
