/*
 * Shows one item in an ItemDescView and raises OnClickEquip with its data when the equip button is
 * pressed.
 */
using UnityEngine;

public class UIGeneralsItemShowItemRender : UIItemRenderer {

	private ItemValue mValue;
	private UIButton mBtnEquip;
	private ItemDescView mItemView;

	protected override void Start() {
		mValue = new ItemValue();
		mBtnEquip = UnityHelper.GetButton(transform, "BtnEquipment");
		EventDelegate.Add (mBtnEquip.onClick, OnClickEquip);
		UnityHelper.GetLabel (mBtnEquip, "Label").text = XmlModel.GetLanguage ("generalsHeroPopu_runes_equip");
		mItemView = UnityHelper.Get<ItemDescView>(transform, "ItemDescView");
		base.Start ();
	}

	protected override void CommitData() {
		if (mData != null) {
			// Data that is not an ItemValue leaves mValue null before it reaches the view.
			mValue = mData as ItemValue;
			mItemView.SetData(mValue, 0);
		}
	}

	private void OnClickEquip() {
		if (eventHandler != null) {
			eventHandler("OnClickEquip", mData);
		}
	}

	
}
