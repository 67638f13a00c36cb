/*
 * Stacks child transforms one after another by each child's measured size instead of a fixed cell.
 * Layout places the first child at padding and moves each later child past the previous one by
 * that child's ActualWidth or ActualHeight times its scale, plus gap. It then asks a parent
 * UIAutoSize to resize and fires onFinished.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIRenderLayoutBox : UILayoutBox
{
	public enum Sequence
	{
		Up = 0,
		Down,
	}

	public Sequence sequence = Sequence.Down;

		public override void Layout ()
	{
		mChildren.Clear ();
		List<Transform> resultList = children;
		// Up reverses the list, so stacking starts from the last child.
		if (sequence == Sequence.Up)
			resultList.Reverse ();
		if (style == UILayoutBox.Direction.Vertical) {
			for (int i = 0; i < resultList.Count; i++) {
				Vector3 childPos = resultList [i].localPosition;
				if (i > 0) {
					Transform previousTransform = resultList [i - 1];
					// If the previous child has no UIActualSizeItemRenderer, this child keeps its
					// current position.
					UIActualSizeItemRenderer actual = previousTransform.GetComponent<UIActualSizeItemRenderer> ();
					if (actual != null) {
						Vector3 previousPos = previousTransform.localPosition;
						// Example: a previous child at y 10 with height 50, scale 1 and gap 5 puts
						// this child at y -45.
						childPos.y = previousPos.y - actual.ActualHeight * previousTransform.localScale.y - gap;
						resultList [i].localPosition = childPos;
					}
				} else {
					childPos.y = padding;
					resultList [i].localPosition = childPos;
				}
			}
		} else {
			for (int i = 0; i < resultList.Count; i++) {
				Vector3 childPos = resultList [i].localPosition;
				if (i > 0) {
					Transform previousTransform = resultList [i - 1];
					UIActualSizeItemRenderer actual = previousTransform.GetComponent<UIActualSizeItemRenderer> ();
					if (actual != null) {
						Vector3 previousPos = previousTransform.localPosition;
						childPos.x = previousPos.x + actual.ActualWidth * previousTransform.localScale.x + gap;
						resultList [i].localPosition = childPos;
					}
				} else {
					childPos.x = padding;
					resultList [i].localPosition = childPos;
				}
			}
		}
		mRelayout = false;
		mCalculatedBounds = false;
		if (autoSize) {
			// This local variable hides the field, which is why the field is written as
			// this.autoSize below.
			UIAutoSize autoSize = NGUITools.FindInParents<UIAutoSize> (gameObject);
			if (autoSize == null) {
				// With no UIAutoSize above, auto sizing is turned off for later layouts, and this
				// call returns without invoking onFinished.
				this.autoSize = false;
				return;
			} else {
				autoSize.resizeNow = true;
			}
		}
		if (onFinished != null)
			onFinished ();
	}

	public void DeleteByIndex (int index)
	{
		this.mChildren.RemoveAt (index);
	}

	public void addTrans (Transform trans)
	{
		this.mChildren.Add (trans);
	}

	public Transform GetChild (int index)
	{
		// Indexes children, the same list that Layout positions, not mChildren.
		return children [index];
	}
}
