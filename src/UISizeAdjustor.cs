/*
 * Sizes its UIWidget to the real screen size plus sizeOffset and sets its local position to
 * positionOffset. This runs once at Start or on demand from the inspector context menu.
 */
using UnityEngine;

public class UISizeAdjustor : DisableBehaviour
{
	public Vector3 positionOffset;
	public Vector3 sizeOffset;

	protected override void Start ()
	{
		Resize ();
		base.Start ();
	}

	[ContextMenu("Execute")]
	public void Resize ()
	{
		UIWidget widget = GetComponent<UIWidget> ();
		if (widget != null) {
			// RealWidth 1280 with sizeOffset.x -40 gives a width of 1240, and the sum is truncated
			// to int.
			widget.width = (int)(Config.RealWidth + sizeOffset.x);
			widget.height = (int)(Config.RealHeight + sizeOffset.y);
			transform.localPosition = positionOffset;
		}
	}
}
