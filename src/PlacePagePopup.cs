/*
 * Shows one popup that lists region pages 1 to cityData.max_region, with the page equal to the
 * model's curRegion marked as selected. Show builds the popup at most once while it is open. Each
 * call replaces the handler and forces a fresh CommitData. Clicking a row moves the selection, and
 * OK passes the selected PlacePageData to the handler and then hides the popup. After the list is
 * validated, it scrolls so the current region is in view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlacePagePopup : UIAutoCommitBehaviour
{
	public static PlacePagePopup mInstance = null;
	
	private EventHandler eventHandler;
	
	private PlaceModel mModel;
	private PlacePageData mSelectedData;
	
	private UIListContent mList;
	private UIButton mBtnOK;
	private UILabel mLblOK;
	
	protected override void Start()
	{
		mModel = ModelManager.GetModel<PlaceModel>();
		mList = UnityHelper.Get<UIListContent>(transform,"ScrollView/List");
		mList.DataProvider = new ListCollection();
		mList.ItemRenderer = AssetManager.LoadAtModule("PlacePageItemRenderer","Place");
		mList.eventHandler = ChangeMapSelected;
		mList.onValidate = ScrollToSelected;
		
		mBtnOK = UnityHelper.GetButton(transform,"Btn_OK");
		EventDelegate.Add(mBtnOK.onClick, OnClickOK);
		
		mLblOK = UnityHelper.GetLabel(transform, "Btn_OK/Label");
		mLblOK.text = XmlModel.GetLanguage("com_confirm");
		
		base.Start();
	}
	
	private void ChangeMapSelected(string type, object data)
	{
		PlacePageData tmp = data as PlacePageData;
		// A click on the page that is already selected changes nothing. Otherwise both items
		// change flag and are updated, so each row redraws.
		if(tmp.page == mSelectedData.page) {
			return;
		} else {
			tmp.isSelected = true;
			mList.DataProvider.UpdateItem(tmp);
			mSelectedData.isSelected = false;
			mList.DataProvider.UpdateItem(mSelectedData);
			mSelectedData = tmp;
		}
	}
	
	private void OnClickOK()
	{
		if (eventHandler != null) {
			eventHandler.Invoke(mSelectedData);
		}
		Hide();
	}
	
	/// <summary>
	/// Regions 1 to 5 need no scroll. Further down, the offset is 45 per region, capped at total
	/// minus 2. For example, region 8 of 20 scrolls to 360, while region 19 of 20 has only 1 left
	/// (not over 2) and scrolls to (20-2)*45 = 810.
	/// </summary>
	private void ScrollToSelected()
	{
		int selected = mModel.curRegion;
		int total = mModel.cityData.max_region;
		if (selected > 5) {
			if ((total - selected) > 2) {
				SpringPanel.Begin(mList.transform.parent.GetComponent<UIScrollView>().panel.cachedGameObject, new Vector3(0, selected*45), 20);
			} else {
				SpringPanel.Begin(mList.transform.parent.GetComponent<UIScrollView>().panel.cachedGameObject, new Vector3(0, (total-2)*45), 20);
			}
		}
	}
	
	protected override void CommitData ()
	{
		mList.DataProvider.Clear();
		// Pages are numbered from 1 up to max_region inclusive, matching region ids.
		for (int i = 1; i < mModel.cityData.max_region+1; i++) {
			PlacePageData data = new PlacePageData();
			data.page = i;
			data.cityId = mModel.cityData.place_id;
			if (i == mModel.curRegion) {
				data.isSelected = true;
				mSelectedData = data;
			} else {
				data.isSelected = false;
			}
			
			mList.DataProvider.Add(data);
		}
	}
	
	private void Open(Transform parent = null)
	{
		PopupManager.AddPopup(gameObject, true, true, parent);
	}
	
	private void Close()
	{
		// Clearing the static instance lets the next Show create a new popup.
		mInstance = null;
		PopupManager.RemovePopup(gameObject, true);
	}
	
	public static void Show(EventHandler handler = null, Transform parent = null)
	{
		if(mInstance == null)
		{
			GameObject prefab = AssetManager.LoadAtModule("PlacePagePopup","Place");
			GameObject obj = MonoBehaviour.Instantiate(prefab) as GameObject;
			mInstance = obj.GetComponent<PlacePagePopup>();
			mInstance.Open(parent);
		}
		
		// The handler is replaced on every call, even when an open popup is reused.
		mInstance.eventHandler = handler;
		mInstance.InvalidNow();
	}
	
	private void OnClickClose()
	{
		Hide();
	}
	
	public static void Hide()
	{
		if(mInstance != null)
		{
			mInstance.Close();
		}
	}
	
	protected void OnDestroy()
	{
	}
}
