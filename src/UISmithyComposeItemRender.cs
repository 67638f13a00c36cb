/*
 * Row renderer for composing equipment: shows the source equipment and the XmlEquip next_item it
 * becomes, the owned count against the required quantity, and on click sends the row value and
 * then its position to the list's handler.
 */
using UnityEngine;

public class UISmithyComposeItemRender : UIItemRenderer
{
	private UIItemItemRenderer[] mItemRender;
	private UILabel mLblComposeCount;
	private UISprite mSprLight;
	private UISprite mSprArrow;
	private UILabel mLblName1;
	private UILabel mLblName2;
	private SmithyComposeItemValue mItemValue;

	protected override void Start()
	{
		mItemRender = new UIItemItemRenderer[2];
		for (int i = 0; i < 2; i ++)
		{
			mItemRender[i] = UnityHelper.Get<UIItemItemRenderer> (transform, "ItemItemRender" + (i + 1));
		}
		
		mLblComposeCount = UnityHelper.GetLabel (transform, "LblComposeCount");
		mSprLight = UnityHelper.GetSprite (transform, "light");
		mSprArrow = UnityHelper.GetSprite (transform, "bg 1");
		mLblName1 = UnityHelper.GetLabel (transform, "LblName1");
		mLblName2 = UnityHelper.GetLabel (transform, "LblName2");
		UIEventListener.Get (gameObject).onClick = this.OnClickItem;

		// With this blank value, a click before any data arrives still sends a non-null value.
		mItemValue = new SmithyComposeItemValue ();
		base.Start ();
	}

	protected override void CommitData()
	{
		if (mData != null)
		{
			mItemValue = mData as SmithyComposeItemValue;
			mSprLight.gameObject.SetActive (mItemValue.isLight);

			// Icons are fed as a comma-joined string with 7 first, then the item id and a count of
			// 1.
			mItemRender [0].Data = "7" + "," + mItemValue.id + "," + 1;
			XmlEquip xmlEquip = XmlModel.Get<XmlEquip> (mItemValue.id);
			mItemRender [1].Data = "7" + "," + xmlEquip.next_item + "," + 1;
			mLblName1.text = xmlEquip.item_name;

			// isCompose is written back onto the data object, so its holder learns whether enough
			// copies are owned. Example: count 3 with quantity 5 gives false, a red "3/5" and
			// Arrow3 unrotated; count 5 gives true, green text and Arrow2 turned 180 degrees.
			if (mItemValue.count >= xmlEquip.quantity)
			{
				mItemValue.isCompose = true;
			}
			else
			{
				mItemValue.isCompose = false;
			}
			string text = string.Empty;
			if (mItemValue.count >= xmlEquip.quantity)
			{
				mSprArrow.spriteName = "Arrow2";
				mSprArrow.transform.localRotation = Quaternion.Euler (0, 0, -180);
				text = "[00ff00]";
			}
			else
			{
				mSprArrow.spriteName = "Arrow3";
				mSprArrow.transform.localRotation = Quaternion.Euler (0, 0, 0);
				text = "[ff0000]";
			}

			mLblComposeCount.text = text + mItemValue.count + "/" + xmlEquip.quantity + "[-]";
				
			xmlEquip = XmlModel.Get<XmlEquip> (xmlEquip.next_item);
			mLblName2.text = xmlEquip.item_name;
		}
	}
	
	private void OnClickItem(GameObject go)
	{
		AudioManager.PlayButtonSound ();
		if (eventHandler != null)
		{
			eventHandler("UpdateEquip", mItemValue);
			eventHandler("Select", gameObject.transform.localPosition);
		}
	}
}
