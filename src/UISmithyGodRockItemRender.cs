/*
 * Renders one god rock row: an entry with a nonzero item_id goes to the inner
 * UIEquipmentItemRender with its level and quality label shown, while item_id 0 hides the icon
 * parts and shows the "smithy_nogodrock" text instead. Clicks from the inner renderer are
 * forwarded as "Select" with the data it reported.
 */
using System;
using UnityEngine;

public class UISmithyGodRockItemRender : UIItemRenderer
{
	private UIEquipmentItemRender mItem;
	private UISprite mItemBg;
	private UISprite mItemIcon;
	private UILabel mItemNum;
	private UILabel mItemLevel;
	private UILabel mItemName;
	private UILabel mItemInfo;
	private UILabel mItemLblQuality;
	private ItemValue mItemValue;
	
	protected override void Start()
	{
		mItem = UnityHelper.GetObject (transform, "EquipmentItemRender").GetComponent<UIEquipmentItemRender> ();
		// Clicks come from the inner renderer, not from this row's own GameObject.
		mItem.eventHandler = OnClickItem;
		mItemBg = UnityHelper.GetSprite (transform, "EquipmentItemRender/ItemItemRender/IconBg");
		mItemIcon = UnityHelper.GetSprite (transform, "EquipmentItemRender/ItemItemRender/Icon");
		mItemNum = UnityHelper.GetLabel (transform, "EquipmentItemRender/ItemItemRender/lbNum");
		mItemLevel = UnityHelper.GetLabel (transform, "EquipmentItemRender/lblLv");
		mItemName = UnityHelper.GetLabel(transform, "EquipmentItemRender/lblName");
		mItemInfo = UnityHelper.GetLabel(transform, "EquipmentItemRender/lblInfo");
		mItemLblQuality = UnityHelper.GetLabel(transform, "EquipmentItemRender/lbl");
		
		base.Start ();
	}
	
	protected override void CommitData()
	{
		if (mData != null)
		{
			mItemValue = mData as ItemValue;
			if (mItemValue.item_id != 0)
			{
				mItemLevel.gameObject.SetActive (true);
				mItemLblQuality.gameObject.SetActive (true);
				mItemBg.gameObject.SetActive (true);
				mItemIcon.gameObject.SetActive (true);
				mItemNum.gameObject.SetActive (true);
				mItemName.gameObject.SetActive (true);
				mItem.Data = mItemValue;
				mItemLevel.text = "Lv." + mItemValue.intensifyLv;
				XmlEquip xmlEquip = XmlModel.Get<XmlEquip> (mItemValue.item_id);
				// Quality text is wrapped in the colour tag from ColorConfig.QulityStr indexed by
				// quality_id and closed with "[-]".
				mItemLblQuality.text = ColorConfig.QulityStr[xmlEquip.quality_id] + xmlEquip.quality + "[-]";
			}
			else
			{
				mItemLevel.gameObject.SetActive (false);
				mItemLblQuality.gameObject.SetActive (false);
				mItemBg.gameObject.SetActive (false);
				mItemIcon.gameObject.SetActive (false);
				mItemNum.gameObject.SetActive (false);
				mItemName.gameObject.SetActive (false);
				// The language text holds line breaks as a backslash followed by n, which are
				// turned into real newlines here.
				mItemInfo.text = XmlModel.GetLanguage ("smithy_nogodrock").Replace ("\\n", "\n");
			}
		}
	}

	private void OnClickItem(string type, object data)
	{
		if (eventHandler != null)
		{
			eventHandler("Select", data);
		}
	}
}
