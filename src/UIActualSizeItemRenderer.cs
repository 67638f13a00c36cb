/*
 * Item renderer that also stores the actual content width and height as plain integer properties.
 */
using UnityEngine;

public class UIActualSizeItemRenderer : UIItemRenderer
{
    protected int mActualWidth;             //实际内容尺寸宽度
    protected int mActualHeight;            //实际内容尺寸高度

    public int ActualWidth
    {
        get { return mActualWidth; }
        set
        {
            mActualWidth = value;
        }
    }

    public int ActualHeight
    {
        get { return mActualHeight; }
        set
        {
            mActualHeight = value; 
        }
    }
}
