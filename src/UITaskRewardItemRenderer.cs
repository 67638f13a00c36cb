/*
 * Renders one reward record given as a comma-separated string. The first field is parsed as an
 * XmlEquip id whose item_icon becomes the sprite, and the third field, followed by a space,
 * becomes the label.
 */
using System;
using UnityEngine;
using LitJson;

public class UITaskRewardItemRenderer : UIItemRenderer
{
    private UILabel mLblText;
    private UISprite mSpIcon;

    protected override void Start()
    {
        mLblText = UnityHelper.GetLabel(this.transform, "Label");
        mSpIcon = UnityHelper.GetSprite(this.transform, "Sprite");
        base.Start();
    }
    protected override void CommitData()
    {
        if (mData != null)
        {
            var str = mData as string;
            string[] dropTaskString = str.Split(',');
            XmlEquip equip = XmlModel.Get<XmlEquip>(int.Parse(dropTaskString[0]));
            mSpIcon.spriteName = equip.item_icon;
            mLblText.text = dropTaskString[2] + " ";
        }
    }
}
