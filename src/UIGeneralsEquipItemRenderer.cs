/*
 * Fills a row of equipment labels from the XmlEquip record whose id is the item's data, and wires
 * the equip and sale buttons to their handlers.
 */
using UnityEngine;

public class UIGeneralsEquipItemRenderer : UIItemRenderer {
	private UILabel mLblheroName;
	private UILabel mLblLv;
	private UILabel mLblEquipType;
	private UILabel mLblLimitLv;
	private UILabel mLblJobLimit;
	private UILabel mLblGold;

	private UIButton mBtnEquipment;
	private UIButton mBtnSale;
	
	protected override void Start(){
		
		mLblheroName = UnityHelper.GetLabel(transform, "heroNameLbl");
		mLblLv = UnityHelper.GetLabel(transform, "lvLbl");
		mLblEquipType = UnityHelper.GetLabel(transform, "equipTypeLbl");
		mLblLimitLv = UnityHelper.GetLabel(transform, "limitLvLbl");
		mLblJobLimit = UnityHelper.GetLabel(transform, "jobLimitLbl");
		mLblGold = UnityHelper.GetLabel(transform, "goldNumberLbl");
		
		mBtnEquipment = UnityHelper.GetButton(transform, "BtnEquipment");
		EventDelegate.Add(mBtnEquipment.onClick, OnEquipment);
		
		mBtnSale = UnityHelper.GetButton(transform, "BtnSale");
		EventDelegate.Add(mBtnSale.onClick, OnSale);
		
	}
	
	protected override void CommitData(){
		// mData must hold a boxed int; any other type makes this unboxing cast throw.
		int equipId = (int)mData;
		XmlEquip xmlEquip = XmlModel.Get<XmlEquip>(equipId);
		mLblheroName.text = xmlEquip.item_name;
		mLblLv.text = xmlEquip.item_name;
		mLblEquipType.text = "" + xmlEquip.item_type;
		// The level-limit and job labels prefix the value with a localised caption; only the first
		// career entry is shown.
		mLblLimitLv.text = XmlModel.GetLanguage("marker_lvlimit") +  xmlEquip.limit_lv;
		mLblJobLimit.text = XmlModel.GetLanguage("bag_zhiyexianzhi") + xmlEquip.career[0];
		mLblGold.text = "" + xmlEquip.sale_price;
	}
	
	void OnEquipment() {
	}
	
	void OnSale() {
	}
}
