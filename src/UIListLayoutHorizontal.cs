/*
 * Recycles a fixed pool of child items along the x axis, so a long data list scrolls with few
 * objects. ResetPosition lays the children out from x 0 and binds each one to its own index.
 * UpdateContent moves any child that drifts too far from the panel center to the other end of the
 * pool and rebinds it. CalculateBounds gives the scroll view bounds that cover the whole data
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIListLayoutHorizontal : UIListLayout
{
	public int cellWidth;

	protected override void UpdateContent ()
	{
		// limit is half the pool's width; with cellWidth 100 and 6 children it is 300, and a
		// wrapped child moves by 600.
		float limit = cellWidth * mChildren.size * 0.5f;
		Vector3[] worldCorners = mPanel.worldCorners;
		for (int j = 0; j < 4; ++j) {
			Vector3 v = worldCorners [j];
			v = transform.InverseTransformPoint (v);
			worldCorners [j] = v;
		}
		// Panel corners 0 and 2 are opposite corners, so their midpoint is the visible center in
		// this transform's local space.
		Vector3 center = Vector3.Lerp (worldCorners [0], worldCorners [2], 0.5f);
		for (int i = 0; i < mChildren.size; ++i) {
			Transform t = mChildren [i];
			float offset = t.localPosition.x - center.x;
			float index = 0;
			if (offset < -limit) {
				index = t.localPosition.x + limit * 2;
				// A child wraps only while its new slot stays within the data, and the data index
				// is the new x over cellWidth, for example 600 / 100 = 6.
				if (index < mDataProvider.Count * cellWidth) {
					t.localPosition += new Vector3 (limit * 2, 0f, 0f);
					offset = t.localPosition.x - center.x;
					UpdateItem (t, (int)index / cellWidth, true);
				}
			} else if (offset > limit) {
				index = t.localPosition.x - limit * 2;
				if (index >= 0) {
					t.localPosition -= new Vector3 (limit * 2, 0f, 0f);
					offset = t.localPosition.x - center.x;
					UpdateItem (t, (int)index / cellWidth, true);
				}
			}
		}
	}

	protected override void ResetPosition ()
	{
		mRenderMap.Clear ();
		for (int i = 0; i < mChildren.size; ++i) {
			Transform t = mChildren [i];
			t.localPosition = new Vector3 (i * cellWidth, 0f, 0f);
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

		// The width spans all data items starting at x 0, so the center sits at half that width.
		size.x = cellWidth * mDataProvider.Count;
		size.y = mPanel.baseClipRegion.w;

		center.x = size.x / 2;

		(mScroll as UIListScrollView).CustomBounds = new Bounds (center, size);
	}
}
