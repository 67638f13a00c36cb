/*
 * Popup for picking equipment to enchant; Show instantiates it, registers it with PopupManager and
 * stores the list before InvalidNow, and CommitData copies that list into the tiled list. Clicking
 * an entry hands it to SmithyModel.UpdataEnchantEquip and closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SmithyEnchantEquipPopup: UIAutoCommitBehaviour
{
	
	private UIListLayoutTiled mList;

	private ListCollection mLastCollection;

	private UIButton mBtnClose;
    private SmithyModel mModel;

    private UILabel mLblTitle;
	
	public List<ItemValue> mListEquip;


    public static void Show(List<ItemValue> list, Transform parent = null)
    {
        GameObject popup = AssetManager.LoadAtModule("SmithyEnchantEquipView", "Smithy");
        GameObject obj = UnityEngine.Object.Instantiate(popup) as GameObject;
        SmithyEnchantEquipPopup popupCtrl = obj.GetComponent<SmithyEnchantEquipPopup>();
        PopupManager.AddPopup(obj, true, false, parent);

        popupCtrl.mListEquip = list;

        // mListEquip must already be set here because CommitData iterates it without a null check.
        popupCtrl.InvalidNow();
    }

    protected override void Start()
    {
        mModel = ModelManager.GetModel<SmithyModel>();
        mList = UnityHelper.GetObject(transform, "ItemScrollView/ListContent").GetComponent<UIListLayoutTiled>();
        mList.ItemRenderer = AssetManager.LoadAtControls("EquipmentItemRender");
        mList.EventHandler = OnClickEquipment;
        // The list stays empty until CommitData supplies a ListCollection.
        mList.DataProvider = null;

        mLblTitle = UnityHelper.GetLabel(transform, "LblTitle");
        mLblTitle.text = XmlModel.GetLanguage("smithy_equipmentTitle");

        mBtnClose = UnityHelper.GetButton(transform, "close");
        EventDelegate.Add(mBtnClose.onClick, Close);

        base.Start();

    }

    protected override void CommitData()
    {
        mLastCollection = new ListCollection();

        for (int i = 0; i < mListEquip.Count; i++)
        {
            mLastCollection.Add(mListEquip[i]);
        }

        mList.DataProvider = mLastCollection;
    }


	
	
	
    private void OnClickEquipment(string type, object data)
    {
        
        // Every click selects one item and closes, so only one equipment can be chosen per
        // opening.
        mModel.UpdataEnchantEquip(data);
        Close();
    }


    private void Close()
    {
        PopupManager.RemovePopup(gameObject, true);
    }
	
}
