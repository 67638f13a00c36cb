/*
 * Shows one reward from an "icon,count" string. For example, "1001,3" sets sprite 1001 and the
 * label "x3".
 */
using UnityEngine;

public class UIAlchemyMaterialRewardItemRenderer : UIItemRenderer
{
    private UISprite mSprIcon;
    private UILabel mLblNum;
    protected override void Start()
    {
        mSprIcon = UnityHelper.GetSprite(transform, "icon");
        mLblNum = UnityHelper.GetLabel(transform, "num");
        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            string[] icons = mData.ToString().Split(',');
            mSprIcon.spriteName = icons[0];
            mLblNum.text = "x" + icons[1];
        }
    }

}
