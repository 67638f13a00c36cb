using UnityEngine;

/// <summary>
/// Grid variant of UIListLayout: items fill rows of maxPerLine cells from the top left, left to
/// right, then downward; for example, with 4 per line item 5 sits in row 1, column 1.
/// </summary>
public class UIListLayoutTiled : UIListLayout
{
    public int cellWidth = 100;
    public int cellHeight = 100;
    public int maxPerLine = 1;

    protected override void ResetPosition()
    {
        mRenderMap.Clear();
        int perLine = System.Math.Max(1, maxPerLine);
        for (int i = 0; i < mChildren.size; i++)
        {
            Transform t = mChildren[i];
            t.localPosition = new Vector3((i % perLine) * cellWidth, -(i / perLine) * cellHeight, 0f);
            UpdateItem(t, i, false);
        }
        mScroll.ResetPosition();
    }

    /// <summary>
    /// Content spans maxPerLine cells across and one cell per started row down, from the origin
    /// downward; only a UIListScrollView takes it.
    /// </summary>
    protected override void CalculateBounds()
    {
        if (mDataProvider == null || !(mScroll is UIListScrollView))
            return;
        int perLine = System.Math.Max(1, maxPerLine);
        int lines = (mDataProvider.Count + perLine - 1) / perLine;
        Vector3 size = new Vector3(cellWidth * perLine, cellHeight * lines, 0f);
        Vector3 center = new Vector3(size.x / 2, -size.y / 2, 0f);
        (mScroll as UIListScrollView).CustomBounds = new Bounds(center, size);
    }
}
