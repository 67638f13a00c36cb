/*
 * Renders one tab button in the window's tab list. Start finds the child widgets, CommitData
 * copies a TabData into them, and a click sends Select with the item's data through eventHandler.
 */
using UnityEngine;

public class UITabItemRenderer : UIItemRenderer
{
    protected UISprite mIcon;               //图标
    protected UIPanel mSelect;              //选中效果
    protected UIPanel mPanel;
    protected GameObject mFlag;
    protected UILabel mLbNum;

    public TabData data
    {
        get { return mData as TabData; }
    }

    protected override void Start()
    {
        mIcon = transform.GetSprite("Icon/Sprite");
        mSelect = transform.Get<UIPanel>("Select");
        mFlag = transform.GetObject("Flag");
        mLbNum = mFlag.GetLabel("Label");
        mPanel = GetComponent<UIPanel>();
        UIEventListener.Get(this.gameObject).onClick = OnSelectIcon;
        base.Start();
    }

    protected override void CommitData()
    {
        mIcon.spriteName = data.icon;
        // The selection overlay sits one depth above the tab, so a selected tab at depth 11 has
        // its overlay at 12.
        mSelect.depth = data.depth + 1;
        mSelect.gameObject.SetActive(data.isSelect);
        mFlag.SetActive(data.isFlag);
        // A count of zero or below shows no text.
        if (data.num > 0)
        {
            mLbNum.text = data.num.ToString();
        }
        else
        {
            mLbNum.text = string.Empty;
        }

        if (mPanel != null)
        {
            mPanel.depth = data.depth;
        }
    }

    private void OnSelectIcon(GameObject go)
    {
        if (eventHandler != null)
        {
            eventHandler("Select", mData);
        }
    }
}
