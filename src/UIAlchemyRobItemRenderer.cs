/*
 * Renders one TalchemyMulctListListValue row: head sprite "h" plus Headid, the player's name and
 * level, and the material name. A localized line is chosen by the level gap to the current user.
 * The rob button plays the click sound and emits "robMaterial" with the row's data.
 */
using UnityEngine;


public class UIAlchemyRobItemRenderer : UIItemRenderer
{
    private UISprite mSprHead;
    private UILabel mLblName;
    private UILabel mLblMaterialName;
    private UILabel mLblLevel;
    private UILabel mLblPerTitle;
    private UILabel mLblPer;
    private UILabel mLblRob;
    private UIButton mBtnRob;

    protected override void Start()
    {
        mSprHead = UnityHelper.GetSprite(transform, "Head");
        mLblName = UnityHelper.GetLabel(transform, "Name");
        mLblMaterialName = UnityHelper.GetLabel(transform, "MaterialName");
        mLblLevel = UnityHelper.GetLabel(transform, "Level");
        mLblPerTitle = UnityHelper.GetLabel(transform, "PerTitle");
        mLblPer = UnityHelper.GetLabel(transform, "Per");
        mLblRob = UnityHelper.GetLabel(transform, "Btn_rob/Label");

        mLblPerTitle.text = XmlModel.GetLanguage("alchemy_robPer");
        mLblRob.text = XmlModel.GetLanguage("alchemy_robTitle");
        mBtnRob = UnityHelper.GetButton(transform, "Btn_rob");
        EventDelegate.Add(mBtnRob.onClick, OnClickRob);
        base.Start();
    }

    private void OnClickRob()
    {
        AudioManager.PlayButtonSound();
        eventHandler("robMaterial", mData);
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            TalchemyMulctListListValue value = mData as TalchemyMulctListListValue;
            XmlAlchemyMaterial xml = XmlModel.Get<XmlAlchemyMaterial>(value.Itemid);
            mSprHead.spriteName = "h" + value.Headid;
            mLblName.text = value.Name;
            mLblMaterialName.text = XmlModel.GetLanguage("alchemy_robMaterial") + xml.item_name;
            mLblLevel.text = "LV : " + value.Level;
            // The label key is "alchemy_robPer" plus GetPer's result. The title label uses the
            // bare key.
            mLblPer.text = XmlModel.GetLanguage("alchemy_robPer" + GetPer(value.Level));
        }
    }

    /// <summary>
    /// The gap is the user's level minus the row's level. A gap of 0 or less gives 1, 1–5 gives 2,
    /// 6–10 gives 3, 11–15 gives 4, and above 15 gives 5. For example, user 30 against level 22
    /// gives a gap of 8, so the key becomes "alchemy_robPer3".
    /// </summary>
    private int GetPer(int level)
    {
        int lv = GlobalModel.GetUser().level - level;
        if (lv > 0)
        {
            if (lv <= 5)
            {
                return 2;
            }
            else if (lv > 5 && lv <= 10)
            {
                return 3;
            }
            else if (lv > 10 && lv <= 15)
            {
                return 4;
            }
            else
            {
                return 5;
            }
        }
        else if (lv <= 0)
        {
            return 1;
        }
        return 0;
    }
}
