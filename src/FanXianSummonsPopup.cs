/*
 * Result popup for a multi summon reply. Show instantiates a fresh copy on each call, stores the
 * reply in mData, registers it and calls InvalidNow. Start looks up the labels, two item lists and
 * two buttons. CommitData fills the fixed texts, then SetPopupData fills the count, the given and
 * dropped award lists and the sale price. Clicking any list item opens SkillShowPopup, and both
 * buttons remove the popup.
 */
using UnityEngine;

public class FanXianSummonsPopup : UIAutoCommitBehaviour
{
	UILabel mLblTitle;
	UILabel mLblResult;
	UILabel mLblAward;
	UILabel mLblSell;
	UILabel mLblSellShow;
	UIListContent mResultScroll;
	UIListContent mSellScroll;
	UIButton mBtnClose;
	UIButton mBtnConfim;
	GenuineEnergyCallMushValue mData;
	
	protected override void Start()
	{
		mLblTitle = UnityHelper.GetLabel(transform,"Title/Label");
		mLblResult = UnityHelper.GetLabel(transform,"resultShow");
		mLblAward = UnityHelper.GetLabel(transform,"skill");
		mLblSell = UnityHelper.GetLabel(transform,"sell");
		mLblSellShow = UnityHelper.GetLabel(transform,"sellNum");
		mResultScroll = UnityHelper.Get<UIListContent>(transform,"ResultScrollView/ListContent");
		mResultScroll.ItemRenderer = AssetManager.LoadAtModule("ItemItemRender","Controls");
		mResultScroll.eventHandler = OnClickItem;
		mSellScroll = UnityHelper.Get<UIListContent>(transform,"SellScrollView/ListContent");
		mSellScroll.ItemRenderer = AssetManager.LoadAtModule("ItemItemRender","Controls");
		mSellScroll.eventHandler = OnClickItem;
		mBtnConfim = UnityHelper.GetButton(transform,"close");
		EventDelegate.Add(mBtnConfim.onClick,Close);
		
		mBtnClose = UnityHelper.GetButton(transform,"Back");
		EventDelegate.Add(mBtnClose.onClick,Close);		
		// The Back button's label shows the confirm text, but the button still only closes the
		// popup.
		UnityHelper.GetLabel(mBtnClose.transform,"Label").text = XmlModel.GetLanguage("com_confirm");
		base.Start();
	}
	
	protected override void CommitData(){
		mLblTitle.text = XmlModel.GetLanguage("fangxian_summontitle");
		mLblAward.text = XmlModel.GetLanguage("fangxian_skill");
		mLblSell.text = XmlModel.GetLanguage("fangxian_sell");
		SetPopupData();
	}
	
	void SetPopupData()
	{
		// mData.num fills the format slot, e.g. num 10 is inserted wherever the language string
		// has {0}.
		mLblResult.text = string.Format(XmlModel.GetLanguage("fangxian_result"),mData.num);
		ListCollection gv = new ListCollection();
		ListCollection sale = new ListCollection();
		// A null array skips the assignment, leaving that list's DataProvider as it was.
		if(mData.award_give != null)
		{
			for(int i = 0;i < mData.award_give.Length;i++)
			{
				gv.Add(mData.award_give[i]);
			}
			mResultScroll.DataProvider = gv;
		}
		if(mData.award_drop != null)
		{
			for(int i = 0;i < mData.award_drop.Length;i++)
			{
				sale.Add(mData.award_drop[i]);
			}
			mSellScroll.DataProvider = sale;
		}		
		mLblSellShow.text = mData.sale_price.ToString();
	}
	
	void OnClickItem(string type,object data)
	{
		// List items are cast to CommonRewardValue; any other type reaches SkillShowPopup as null.
		CommonRewardValue value = data as CommonRewardValue;
		SkillShowPopup.Show(value,this.transform);
	}
	
	/// <summary>
	/// 打开界面  带参数			
	/// </summary>
	/// <param name="value">Value.</param>
	public static void Show(GenuineEnergyCallMushValue value)
	{
		GameObject mTarget = AssetManager.LoadAtModule("FanXianSummonsPopup","FanXian");
		GameObject obj = GameObject.Instantiate(mTarget) as GameObject;
		FanXianSummonsPopup f = obj.GetComponent<FanXianSummonsPopup>();
		// mData is set before InvalidNow so CommitData has the reply to read.
		f.mData = value;
		PopupManager.AddPopup(obj,true,true,null);
		f.InvalidNow();
	}
	void Close()
	{
		PopupManager.RemovePopup(this.gameObject,true);
	}
}
