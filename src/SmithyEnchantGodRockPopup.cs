/*
 * Popup for choosing a god rock from two lists that share one item renderer and click handler.
 * Show sets mList before InvalidNow; CommitData splits it between the two collections and appends
 * one blank ItemValue to each. Any click, the blank entry included, passes the row's data to
 * SmithyModel.SetGodRock and closes the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SmithyEnchantGodRockPopup : UIAutoCommitBehaviour
{
    private SmithyModel mModel;

    private UIListLayoutTiled mPhyGodrockListContent;
    private ListCollection mPhyGodrockCollection;

    private UIListLayoutTiled mMagicGodrockListContent;
    private ListCollection mMagicGodrockCollection;

    private UIButton mBtnClose;

    private UILabel LblPhyTitle;
    private UILabel LblMagicTitle;


    public List<ItemValue> mList;


    protected override void Start()
    {
        mModel = ModelManager.GetModel<SmithyModel>();

        mPhyGodrockListContent = UnityHelper.GetObject(transform, "EquipmentPanel1/ScrollView/ListContent").GetComponent<UIListLayoutTiled>();

        mPhyGodrockListContent.ItemRenderer = AssetManager.LoadAtModule("SmithyGodRockItemRender", "Smithy");
        // Both lists route clicks to the same handler, so the chosen rock reaches the model
        // whichever panel it came from.
        mPhyGodrockListContent.EventHandler = OnClickEquipment;
        mPhyGodrockListContent.DataProvider = null;


        mMagicGodrockListContent = UnityHelper.GetObject(transform, "EquipmentPanel2/ScrollView/ListContent").GetComponent<UIListLayoutTiled>();

        mMagicGodrockListContent.ItemRenderer = AssetManager.LoadAtModule("SmithyGodRockItemRender", "Smithy");
        mMagicGodrockListContent.EventHandler = OnClickEquipment;
        mMagicGodrockListContent.DataProvider = null;


        mBtnClose = UnityHelper.GetButton(transform, "close");
        EventDelegate.Add(mBtnClose.onClick, Close);

        LblPhyTitle = UnityHelper.GetLabel(transform, "EquipmentPanel1/LblInfo");
        LblMagicTitle = UnityHelper.GetLabel(transform, "EquipmentPanel2/LblInfo");
        
        LblPhyTitle.text = XmlModel.GetLanguage("smithy_godrockphytitle");
        LblMagicTitle.text = XmlModel.GetLanguage("smithy_godrockmagictitle");

        base.Start();

    }

    protected override void CommitData()
    {
        mPhyGodrockCollection = new ListCollection();
        mMagicGodrockCollection = new ListCollection();

        // An empty mList still yields one blank entry per panel; a null mList throws here.
        for (int i = 0; i < mList.Count; i++)
        {
            // Items with any of these three ids go to the first panel, titled by
            // "smithy_godrockphytitle"; every other item goes to the second.
            if (mList[i].item_id == 12030056 || mList[i].item_id == 12030057 || mList[i].item_id == 12030058)
            {
                mPhyGodrockCollection.Add(mList[i]);
            }
            else
            {
                mMagicGodrockCollection.Add(mList[i]);
            }
        }
        
        // The same blank instance is appended to both lists; UISmithyGodRockItemRender draws any
        // entry whose item_id is 0 with the no-rock text instead of an item.
        var mValue = new ItemValue();
        // 增加卸下按钮
        mPhyGodrockCollection.Add(mValue);
        mMagicGodrockCollection.Add(mValue);

        mPhyGodrockListContent.DataProvider = mPhyGodrockCollection;
        mMagicGodrockListContent.DataProvider = mMagicGodrockCollection;

        base.CommitData();
    }

    public static void Show(List<ItemValue> list, Transform parent = null)
    {
        GameObject popup = AssetManager.LoadAtModule("SmithyEnchantGodRockView", "Smithy");
        GameObject obj = UnityEngine.Object.Instantiate(popup) as GameObject;
        SmithyEnchantGodRockPopup popupCtrl = obj.GetComponent<SmithyEnchantGodRockPopup>();
        PopupManager.AddPopup(obj, true, false, parent);

        popupCtrl.mList = list;

        popupCtrl.InvalidNow();
    }

    private void OnClickEquipment(string type, object data)
    {
        mModel.SetGodRock(data);
        Close();
    }

    private void Close()
    {
        PopupManager.RemovePopup(gameObject, true);
    }
}
