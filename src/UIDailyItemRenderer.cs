/*
 * Shows one row of the daily list. It displays an XmlBuild's name and icon and disables the button
 * with a tip while the user's level is below open_point. A click reports "Click" with the row's
 * data.
 */
using UnityEngine;

public class UIDailyItemRenderer : UIItemRenderer
{
    private UIButton mButton;
    private UILabel mLbName;
    private UISprite mImg;
    private UILabel mLbTips;

    private XmlBuild mXml;

    protected override void Start()
    {
        mLbName = UnityHelper.GetLabel(transform, "lbName");
        mLbTips = UnityHelper.GetLabel(transform, "lbTips");
        mImg = UnityHelper.GetSprite(transform, "Img");
        mButton = transform.GetComponent<UIButton>();
        EventDelegate.Add(mButton.onClick, OnClickButton);
        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            mXml = mData as XmlBuild;
            mLbName.text = mXml.name;
            mImg.spriteName = mXml.key;
            if (GlobalModel.GetUser().level < mXml.open_point)
            {
                mButton.isEnabled = false;
                mLbTips.gameObject.SetActive(true);
                // An open_point above 100 shows the "coming soon" text instead of an unlock level.
                if (mXml.open_point > 100)
                {
                    mLbTips.text = XmlModel.GetLanguage("com_soon");
                }
                else
                {
                    // For example, open_point 30 fills com_playeropen with 30.
                    mLbTips.text = string.Format(XmlModel.GetLanguage("com_playeropen"), mXml.open_point);
                }
            }
            else
            {
                // Both branches set the button and the tip, so a row committed again keeps none of
                // its old state.
                mButton.isEnabled = true;
                mLbTips.gameObject.SetActive(false);
            }
        }
    }

    private void OnClickButton()
    {
        if (eventHandler != null)
        {
            eventHandler("Click", mData);
        }
    }
}
