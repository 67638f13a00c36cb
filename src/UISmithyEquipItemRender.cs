/*
 * Row renderer showing up to three equipment slots from a SmithyWeaponItemValue; each filled slot
 * shows a quality-coloured name, level and icon, and clicking a slot sends "Select" with that
 * slot's value.
 */
using System;
using UnityEngine;

public class UISmithyEquipItemRender : UIItemRenderer
{
	private GameObject[] item;
	private UILabel[] mlblName;
	private UILabel[] mlblLv;
	private UIItemRenderer [] mItemrender;
	private ItemValue[] mItemValue;
	
	protected override void Start()
	{
		item = new GameObject[3];
		mlblName = new UILabel[3];
		mlblLv = new UILabel[3];
		mItemrender = new UIItemRenderer[3];
		mItemValue = new ItemValue[3];
		
		for (int i = 0; i < 3; i ++)
		{
			item[i] = UnityHelper.GetObject (transform, "Item" + (i + 1));
			mlblName[i] = UnityHelper.GetLabel (transform, "Item" + (i + 1) + "/lblName");
			mlblLv[i] = UnityHelper.GetLabel (transform, "Item" + (i + 1) + "/lblLv");
			mItemrender[i] = UnityHelper.Get<UIItemRenderer> (transform, "Item" + (i + 1) + "/ItemItemRender");
			UIEventListener.Get (item[i]).onClick = this.OnClickItem;
		}
		
		base.Start ();
	}
	
	protected override void CommitData()
	{
		if (mData != null)
		{
			SmithyWeaponItemValue tempValue = mData as SmithyWeaponItemValue;
			for (int i = 0; i < 3; i ++)
			{
				// The value is stored before the null check, so an empty slot records null.
				mItemValue[i] = tempValue.item[i];
				// Filling stops at the first null: null at index 1 hides slots 1 and 2, null at 2
				// hides slot 2, and null at 0 hides only slot 0, leaving slots 1 and 2 as they
				// were.
				if (tempValue.item[i] == null)
				{
					if (i == 1)
					{
						item[i].gameObject.SetActive (false);
						item[i + 1].gameObject.SetActive (false);
					}
					else
					{
						item[i].gameObject.SetActive (false);
					}
					return;
				}
				item[i].gameObject.SetActive (true);
				XmlEquip xmlEquip = XmlModel.Get<XmlEquip> (tempValue.item[i].item_id);
				mlblName[i].text = ColorConfig.QulityStr[xmlEquip.quality_id] + xmlEquip.item_name + "[-]";
				mlblLv[i].text = XmlModel.GetLanguage("smithy_lv2") + tempValue.item[i].intensifyLv;
				mItemrender[i].Data = tempValue.item[i];
			}
		}
	}

	private void OnClickItem(GameObject go)
	{
		if (eventHandler != null)
		{
			for (int i = 0; i < 3; i ++)
			{
				// The clicked GameObject is matched by its name, "Item1" to "Item3".
				if (go.name.Equals ("Item" + (i + 1)))
				{
					eventHandler("Select", mItemValue[i]);
				}
			}
		}
	}
}
