/*
 * Shows a scrollable popup of friend names for writing mail. The static Show instantiates the
 * prefab, stores the names and callback, registers the popup and asks for a commit. Start binds
 * the close button, the arrows, the scroll view and the label renderer. CommitData wraps each name
 * with its position and sets the count label and the arrows. OnStopScroll picks which arrows to
 * show from the scroll position, and choosing an entry passes its data to the stored callback and
 * closes the popup.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MailFriendListPopup : UIAutoCommitBehaviour
{
	public EventHandler eventHandler;
	/// <summary>
	/// The m button close.
	/// </summary>
	UIButton mBtnClose;

	UILabel mLblNum;
	/// <summary>
	/// The m list content.
	/// </summary>
	UIListContent mListContent;

	UIListScrollView mScrollView;
	/// <summary>
	/// The m data.
	/// </summary>
	List<string> mData;

	protected GameObject mUpArrow;
	protected GameObject mDownArrow;
	private Vector3 mStartPosition;
	private float mListHeight;
	private float mPanelHeight;

    UILabel mLblTitle;

    protected override void Start()
	{
		mBtnClose = UnityHelper.GetButton(transform, "btnClose");
		EventDelegate.Add(mBtnClose.onClick, Close);

		mLblNum = UnityHelper.GetLabel(transform, "num");

		mUpArrow = UnityHelper.GetObject(transform, "up");
		mDownArrow = UnityHelper.GetObject(transform, "down");

		mScrollView = UnityHelper.Get<UIListScrollView>(transform, "ScrollView");
		mScrollView.onStoppedMoving = OnStopScroll;

		// The panel's visible height is read once here, and the arrow logic compares the list's
		// bounds against it.
		mPanelHeight = mScrollView.GetComponent<UIPanel>().GetViewSize().y;
		mStartPosition = new Vector3(mScrollView.transform.localPosition.x, 274, 0);
		mListContent = UnityHelper.Get<UIListContent>(mScrollView, "ListContent");
		mListContent.ItemRenderer = AssetManager.LoadAtModule("MailLabelItemRenderer", "Mail");
		mListContent.eventHandler = ChooseFriend;

        mLblTitle = UnityHelper.GetLabel(transform, "title");
        mLblTitle.text = XmlModel.GetLanguage("mail_list");
        base.Start();
    }

	public static void Show(List<string> data, EventHandler eventhandler = null)
	{
		var asset = AssetManager.LoadAtModule("MailFriendListPopup", "Mail");
		var go = (GameObject)UnityEngine.Object.Instantiate(asset);
		var newPopup = go.GetComponent<MailFriendListPopup>();
		
		// Data and callback are assigned before InvalidNow so that CommitData sees them.
		newPopup.mData = data;
		newPopup.eventHandler = eventhandler;
		
		PopupManager.AddPopup(go);
		newPopup.InvalidNow();
	}

	protected override void CommitData()
	{
		if (mData != null)
		{

			var list = new ListCollection();
			for (int i = 0; i < mData.Count; i++)
			{
				var value = new EmailFriendData();
				value.friendName = mData[i];
				// The index travels with the name so each label row can use its parity for a
				// striped background.
				value.index = i;
				list.Add(value);
			}
			mListContent.DataProvider = list;
			mListContent.InvalidAnimateNow();
			mLblNum.text = list.Count + "/100";
			// Lists longer than 10 start with only the down arrow showing; shorter lists leave the
			// arrows as they were.
			if (list.Count > 10)
			{
				mUpArrow.SetActive(false);
				mDownArrow.SetActive(true);
			}
		}
	}

	void Close()
	{
		PopupManager.RemovePopup(gameObject);
	}

	private void RefreshScrollList()
	{
		mScrollView.ResetPosition();
		mListHeight = mScrollView.bounds.size.y;
		if (mListHeight > mPanelHeight)
		{
			mDownArrow.SetActive(true);
		}
		else
		{
			mDownArrow.SetActive(false);
		}
		mUpArrow.SetActive(false);
	}

	private void OnStopScroll()
	{
		mListHeight = mScrollView.bounds.size.y;
		// At or below the start height the list is at its top. With a list 800 high, a panel 500
		// high and a start of 274, the bottom is reached at 574 or more, and anywhere between the
		// two both arrows show.
		if (mScrollView.transform.localPosition.y <= mStartPosition.y)
		{
			mUpArrow.SetActive(false);
			mDownArrow.SetActive(true);
		}
		else if (mScrollView.transform.localPosition.y >= mListHeight - mPanelHeight + mStartPosition.y)
		{
			mUpArrow.SetActive(true);
			mDownArrow.SetActive(false);
		}
		else
		{
			mUpArrow.SetActive(true);
			mDownArrow.SetActive(true);
		}

	}

	void ChooseFriend(string type, object data)
	{
		// The callback is optional, and the popup closes whether or not one was given.
		if(eventHandler !=null)
			eventHandler.Invoke(data);

		Close();
	}
}
