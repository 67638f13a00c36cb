/*
 * Shows a comparison popup, with the item now equipped on the left and a candidate on the right,
 * and equips the candidate when a side's render raises "OnClickEquip". Show stores both values
 * before InvalidNow, and CommitData hides the left side and repositions the grid when nothing is
 * equipped. Equipping needs a matching attack type, or an item attack type of 0, and a hero level
 * that reaches limit_lv.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralsItemShowPopup : UIAutoCommitBehaviour
{
    private UIGeneralsItemShowItemRender mLeft;
    private UIGeneralsItemShowItemRender mRight;

    private List<ItemValue> mLeftValue;
    private ItemValue mRightValue;
    private GlobalModel mModel;
    private GeneralsModel mGenralsModel;
    private UIButton mBtnCLose;

    private UIItemItemRenderer mLeftItem;
    private UIItemItemRenderer mRightItem;

    private UILabel mLblLeftTitle, mLblRightTitle;

    protected override void Start()
    {
        mModel = ModelManager.GetModel<GlobalModel>();
        mGenralsModel = ModelManager.GetModel<GeneralsModel>();
        mLeft = UnityHelper.Get<UIGeneralsItemShowItemRender>(transform, "Grid/left");
        mLeft.eventHandler = OnClickEquip;
        mRight = UnityHelper.Get<UIGeneralsItemShowItemRender>(transform, "Grid/right");
        mRight.eventHandler = OnClickEquip;

        mLeftItem = UnityHelper.Get<UIItemItemRenderer>(transform, "Grid/left/ItemDescView/Item");
        mRightItem = UnityHelper.Get<UIItemItemRenderer>(transform, "Grid/right/ItemDescView/Item");

        mLblLeftTitle = UnityHelper.GetLabel(transform, "Grid/left/isEquipmentLbl");
        mLblLeftTitle.text = XmlModel.GetLanguage("generalsHeroPopu_haszhuang");

        mLblRightTitle = UnityHelper.GetLabel(transform, "Grid/right/isEquipmentLbl");
        mLblRightTitle.text = XmlModel.GetLanguage("generalsHeroPopu_weizhuang");

        mBtnCLose = UnityHelper.GetButton(mRight,"close");
        EventDelegate.Add(mBtnCLose.onClick, Close);
        base.Start();
    }   
	
    protected override void CommitData()
    {
        // An empty list or a null first entry counts as nothing equipped. The left side is then
        // hidden and the grid re-laid so the right side moves into place.
        if (mLeftValue.Count <= 0 || mLeftValue[0] == null)
        {
            mLeft.gameObject.SetActive(false);
            UIGrid grid = transform.GetComponentInChildren<UIGrid>();
            if (grid != null)
            {
                grid.enabled = true;
                grid.Reposition();
            }

            
        }
        else
        {
            mLeft.Data = mLeftValue[0];
            mLeftItem.Data = mLeftValue[0];
        }

        mRight.Data = mRightValue;
        mRightItem.Data = mRightValue;

    }

    public static void Show(List<ItemValue> left, ItemValue right)
    {
        GameObject source = AssetManager.LoadAtModule("GeneralsItemShowView", "Generals");
        GameObject o = (GameObject)Object.Instantiate(source);
        GeneralsItemShowPopup script = o.GetComponent<GeneralsItemShowPopup>();
        // The values are set before InvalidNow so CommitData finds them.
        script.mLeftValue = left;
        script.mRightValue = right;
        PopupManager.AddPopup(o, true, true, null);
        script.InvalidNow();
    }

    private void OnClickEquip(string type, object data)
    {
        switch (type)
        {
            case "OnClickEquip":
                XmlHero hero = XmlModel.Get<XmlHero>(mModel.selectHero.hero.hero_id);
                XmlEquip equip = XmlModel.Get<XmlEquip>(mRightValue.item_id);
                
                // When both rules pass, any equipped item is taken down first, the candidate is
                // put on in its own place, and the popup closes.
                if (equip.att_type == hero.att_typeid || equip.att_type == 0)
                {
                    if (mModel.selectHero.hero.level >= equip.limit_lv)
                    {
                        if (mLeftValue.Count > 0 && mLeftValue[0] != null)
                        {
                            mGenralsModel.RequestTakeDown(mLeftValue[0].tid);
                        }
                        mGenralsModel.RequestTakeOn(mRightValue.tid, mModel.selectHero.hero.hero_id, mRightValue.place);
                        Close();
                    }
                }

                // The failed rules are checked again on their own, so a candidate failing both
                // shows both messages and the popup stays open.
                if(equip.att_type != hero.att_typeid && equip.att_type != 0)
                {
                    LabelAlert.Show(XmlModel.GetLanguage("5_30"));
                }
                if (mModel.selectHero.hero.level < equip.limit_lv)
                {
                    LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_yaoqiu"));
                }


                break;
        }

    }

    private void Close()
    {
        PopupManager.RemovePopup(gameObject, true);
    }    
}
