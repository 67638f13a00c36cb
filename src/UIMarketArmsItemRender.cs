/*
 * Renders one munitions shop row from a MarketArmsItemValue. Slot 0 shows the munition, and slot 1
 * shows a string entry built from the munition's type and num. The button is enabled only when the
 * player owns that item. Pressing the button reports "Select" with the row data, and clicking slot
 * 0 opens the item description popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMarketArmsItemRender : UIItemRenderer
{
    private MarketArmsItemValue mItemValue;
    private UIItemItemRenderer[] mItemRenderer;
    private UIButton mBtn;
    private UILabel mLblBtn;
    private UISprite mSprBg;
    private bool isFlag;

    protected override void Start()
    {
        mItemRenderer = new UIItemItemRenderer[2];
        mBtn = UnityHelper.GetButton(transform, "Button");
        EventDelegate.Add(mBtn.onClick, OnClickItem);
        mLblBtn = UnityHelper.GetLabel(mBtn, "Lbl");
        mLblBtn.text = XmlModel.GetLanguage("marker_armsButton");
        mSprBg = UnityHelper.GetSprite(transform, "bg");
        for (int i = 0; i < 2; i++)
        {
            mItemRenderer[i] = UnityHelper.Get<UIItemItemRenderer>(transform, "ItemItemRender" + (i + 1));
        }
        mItemRenderer[0].eventHandler = OnClickEquip;
        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            mItemValue = mData as MarketArmsItemValue;

            XmlMunitions xmlM = XmlModel.Get<XmlMunitions>(mItemValue.value.item_id);

            ItemValue valueItem = new ItemValue();
            valueItem.item_id = mItemValue.value.item_id;
            valueItem.num = 1;
            mItemRenderer[0].Data = valueItem;
            // A munitions_type of 1 gives "7,1,N" and any other type gives "7,2,N", where N is the
            // num from the munitions data.
            if (xmlM.munitions_type == 1)
            {
                mItemRenderer[1].Data = "7" + ",1," + xmlM.num;
            }
            else
            {
                mItemRenderer[1].Data = "7" + ",2," + xmlM.num;
            }
            // Slot 0 starts at a count of 1. If the player's item list holds this id, the owned
            // count replaces it and the button is enabled, so owning 3 shows 3, while owning none
            // keeps 1 with the button disabled.
            isFlag = false;

            List<ItemValue> mList = ModelManager.GetModel<GlobalModel>().Items;
            for (int i = 0; i < mList.Count;i++)
			{
                if (mList[i].item_id == mItemValue.value.item_id)
			    {   
                    valueItem.num = mList[i].num;
                    mItemRenderer[0].Data = valueItem;
                    isFlag = true;
                    break;
			    }
            }
            mBtn.isEnabled = isFlag;
            mSprBg.gameObject.SetActive((mItemValue.num % 2 == 0));
        }
    }

    void OnClickItem()
    {
        AudioManager.PlayButtonSound();
        if (eventHandler != null)
        {
            eventHandler.Invoke("Select", mItemValue);
        }
    }

    void OnClickEquip(string typr, object data)
    {
        ItemDescPopup.Show(new CommonRewardValue { bid = 7, ctype = "item", id = mItemValue.value.item_id, num = 1 });
    }
}
