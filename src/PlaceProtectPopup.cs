/*
 * Lets the player choose a protection duration from the XmlPlaceProtect table, shown as whole
 * hours, and displays its gold price. Confirm passes the chosen 1-based type to eventHandler and
 * then removes the popup. Each Show call builds a new instance, adds it through PopupManager and
 * forces a commit.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaceProtectPopup : UIAutoCommitBehaviour
{
	public EventHandler eventHandler;
	
	private UIPopupList mPopupList;
	private UILabel mLbFirstList;
	private UILabel mLbPrice;
	private UIButton mBtnConfirm;
	private UIButton mBtnCancel;
	
	private List<XmlPlaceProtect> mTimeList;
	private int mLastType;
	
	protected override void Start()
	{
		mTimeList = XmlModel.GetAll<XmlPlaceProtect>();
		
		mPopupList = UnityHelper.Get<UIPopupList>(transform,"TimeMenu");
		mLbFirstList = UnityHelper.GetLabel(mPopupList.transform,"Label");
		mLbFirstList.text = XmlModel.GetLanguage("place_select");
		foreach(var info in mTimeList)
		{
			// Integer division drops the remainder, so 7200 seconds shows as 2 and 5400 shows as
			// 1, each followed by the localized hours word.
			mPopupList.items.Add((info.protect_time/3600) + XmlModel.GetLanguage("place_xiaoshi"));
		}
		EventDelegate.Add(mPopupList.onChange, OnChangeTime);
		
		mLbPrice = UnityHelper.GetLabel(transform,"lbGold");
		UnityHelper.GetLabel(transform, "lbProtect").text = XmlModel.GetLanguage("place_protected");
		
		mBtnConfirm = UnityHelper.GetButton(transform,"btnConfirm");
		EventDelegate.Add(mBtnConfirm.onClick, OnConfirm);
		UnityHelper.GetLabel(mBtnConfirm.transform,"Label").text = XmlModel.GetLanguage("com_confirm");
		
		mBtnCancel = UnityHelper.GetButton(transform,"btnCancel");
		EventDelegate.Add(mBtnCancel.onClick, OnCancel);
		UnityHelper.GetLabel(mBtnCancel.transform,"Label").text = XmlModel.GetLanguage("com_cancel");
		
		UnityHelper.GetLabel(transform, "btnConfirm/Label").text = XmlModel.GetLanguage("com_confirm");
		UnityHelper.GetLabel(transform, "btnCancel/Label").text = XmlModel.GetLanguage("com_cancel");
		
		base.Start();
	}
	
	private void OnChangeTime()
	{
		mLbFirstList.text = mPopupList.value;
		// Turns the 0-based item index into a 1-based type, so the first row gives 1.
		mLastType = GetIndex(mPopupList.value) + 1;
		// The price is the second '_' separated piece of cost_gold, so "1_200" shows 200.
		mLbPrice.text = string.Format(XmlModel.GetLanguage("place_xiaohao"), mTimeList[mLastType-1].cost_gold.Split('_')[1]);
		mLbPrice.GetComponent<UIAddSpriteAtLabel>().Refresh();
	}
	
	/// <summary>
	/// Returns the first item with matching text, or -1 if none matches. Two durations that round
	/// to the same hour count resolve to the first of them.
	/// </summary>
	private int GetIndex(string time)
	{
		for(int i = 0; i < mPopupList.items.Count; i++)
		{
			if(mPopupList.items[i] == time)
			{
				return i;
			}
		}
		return -1;
	}
	
	private void OnConfirm()
	{
		if(eventHandler != null)
		{
			// If nothing was chosen, mLastType is still its default of 0.
			eventHandler(mLastType);
		}
		OnCancel();
	}
	
	private void OnCancel()
	{
		PopupManager.RemovePopup(gameObject, true);
	}
	
	public static void Show(EventHandler eventHandler)
	{
		GameObject prefab = AssetManager.LoadAtModule("PlaceProtectPopup","Place");
		GameObject go = MonoBehaviour.Instantiate(prefab) as GameObject;
		PopupManager.AddPopup(go, true, false, null);
		
		PlaceProtectPopup popup = go.GetComponent<PlaceProtectPopup>();
		popup.eventHandler = eventHandler;
		popup.InvalidNow();
	}
}
