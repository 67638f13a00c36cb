/*
 * Recycles a fixed pool of child items downward along the y axis, with each child starting at y =
 * -index * cellHeight. UpdateContent wraps children that drift more than half the pool's height
 * from the panel center to the opposite end of the pool and rebinds them to new data.
 * CalculateBounds sizes the scroll bounds to the full data list below y 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIListLayoutVertical : UIListLayout
{
	public int cellHeight;

	protected override void UpdateContent ()
	{
		// With cellHeight 80 and 5 children, limit is 200 and a wrapped child moves by 400.
		float limit = cellHeight * mChildren.size * 0.5f;
		Vector3[] worldCorners = mPanel.worldCorners;
		for (int j = 0; j < 4; ++j) {
			Vector3 v = worldCorners [j];
			v = transform.InverseTransformPoint (v);
			worldCorners [j] = v;
		}

		Vector3 center = Vector3.Lerp (worldCorners [0], worldCorners [2], 0.5f);
		for (int i = 0; i < mChildren.size; ++i) {
			Transform t = mChildren [i];
			float offset = t.localPosition.y - center.y;
			float index = 0;
			if (offset < -limit) {
				index = t.localPosition.y + limit * 2;
				// Moving up is allowed only while the new y stays at or below 0, the first item's
				// slot.
				if (index <= 0) {
					t.localPosition += new Vector3 (0, limit * 2, 0);
					offset = t.localPosition.y - center.y;
					// Positions are negative, so the absolute value of y over cellHeight gives the
					// data index.
					UpdateItem (t, Mathf.Abs ((int)index / cellHeight), true);
				}
			} else if (offset > limit) {
				index = t.localPosition.y - limit * 2;
				// Moving down stops at the last data slot; from y 0 a child moves to -400 and
				// binds index 400 / 80 = 5 if there are more than 5 items.
				if (index > -mDataProvider.Count * cellHeight) {
					t.localPosition -= new Vector3 (0, limit * 2, 0);
					offset = t.localPosition.y - center.y;
					UpdateItem (t, Mathf.Abs ((int)index / cellHeight), true);
				}
			}
		}
	}

	protected override void ResetPosition ()
	{
		mRenderMap.Clear ();
		for (int i = 0; i < mChildren.size; ++i) {
			Transform t = mChildren [i];
			t.localPosition = new Vector3 (0, -i * cellHeight, 0);
			UpdateItem (t, i, false);
		}
		mScroll.ResetPosition ();
	}

	protected override void CalculateBounds ()
	{
		// Update List Bounds (Used By UIListScrollView) 8-7 2014
		if (mDataProvider == null || !(mScroll is UIListScrollView))
			return;
		Vector3 size = new Vector3 ();
		Vector3 center = new Vector3 ();

		size.x = mPanel.baseClipRegion.z;
		size.y = cellHeight * mDataProvider.Count;

		// Items extend downward, so the center lies half the total height below 0.
		center.y = -size.y / 2;

		(mScroll as UIListScrollView).CustomBounds = new Bounds (center, size);
	}
}
