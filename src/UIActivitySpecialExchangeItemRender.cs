/*
 * Renders one exchange row: the first required item and the first reward are shown as item
 * renderers with counts, and the button raises "Select" with the row's value. Item clicks open the
 * description popup.
 */
using UnityEngine;
using System;

public class UIActivitySpecialExchangeItemRender : UIItemRenderer {
	
	private UIItemItemRenderer mItem1;
	private UIItemItemRenderer mItem2;
	private UIButton mBtnGet;
	private UILabel mLbGet;
	private UILabel mLbNum1;
	private UILabel mLbNum2;
	private SpecialChangeValue mValue;
	
	protected override void Start ()
	{
		mItem1 = UnityHelper.Get<UIItemItemRenderer> (transform, "ItemItemRender1");
		mItem2 = UnityHelper.Get<UIItemItemRenderer> (transform, "ItemItemRender2");
		mItem1.eventHandler = ShowItemDesc;
		mItem2.eventHandler = ShowItemDesc;
		mLbNum1 = UnityHelper.GetLabel (transform, "LabelNum1");
		mLbNum2 = UnityHelper.GetLabel (transform, "LabelNum2");
		mBtnGet = UnityHelper.GetButton (transform, "btnGet");
		mLbGet = UnityHelper.GetLabel (mBtnGet, "Label");
		EventDelegate.Add(mBtnGet.onClick, OnBuy    );
		UnityHelper.GetLabel(transform,"Tips/Label").text=XmlModel.GetLanguage("activity_special_exchange_exchange");
		base.Start ();
	}
	
	protected override void CommitData ()
	{
		if( mData != null ){
			mValue = Data as SpecialChangeValue;
			// Renderer data is "bid,id,1", e.g. bid 7 and id 1001 give "7,1001,1". Only the first
			// entry of need and of change is shown.
			mItem1.Data = mValue.need[0].bid + "," + mValue.need[0].id + ",1";
			mItem2.Data =  mValue.change[0].bid + "," + mValue.change[0].id + ",1";
			mLbNum1.text = "x" + mValue.need[0].num;
			mLbNum2.text = "x" + mValue.change[0].num;
			// cStat 2 disables the button and shows the already-exchanged text; any other value
			// enables it.
			if( mValue.cStat == 2 ){
				this.mLbGet.text=XmlModel.GetLanguage("activity_special_exchange_have_to_exchange");
                this.mBtnGet.isEnabled = false;
			}else{
                this.mBtnGet.isEnabled = true;
				mLbGet.text = XmlModel.GetLanguage("activity_special_exchange_exchange");
            }
		}
	}
	
	void OnBuy()
    {
        AudioManager.PlayButtonSound();
		if( eventHandler != null ){
			eventHandler("Select", mValue);
		}
    }

	void ShowItemDesc(string type, object data)
    {
		// Parses the "bid,id,num" string back into a reward; for strings built by this renderer,
		// num is always 1. Non-string data is ignored.
		if( data is string ){
			CommonRewardValue value=new CommonRewardValue();
			string[] items = ((string)data).Split(',');
			value.bid = int.Parse(items[0]);
			value.id = int.Parse(items[1]);
			value.num = int.Parse(items[2]);
			ItemDescPopup.Show(value, null);
		}
	}
}
