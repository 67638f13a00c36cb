/*
 * Shows the player's sent-mail history as a horizontally paged list with a page label. Show stores
 * the array and asks for a commit. CommitData fills the list and starts the label at page 1 of the
 * mail count, and OnDragFinish recomputes the page after each scroll.
 */
using System;
using UnityEngine;

public class MailReviewPopup : UIAutoCommitBehaviour
{
	EmailValue[] mData;

	UILabel mLblTitle;

	UIListContent mListContent;

	UIListScrollView mScrollView;

	UIButton mBtnCLose;

	UILabel mLblPage;

	int mailNum;

    protected override void Start()
    {
        mLblTitle = UnityHelper.GetLabel(transform, "title");
        mLblTitle.text = XmlModel.GetLanguage("mail_lishi");
        mScrollView = UnityHelper.Get<UIListScrollView>(transform, "ScrollView");
		mListContent = UnityHelper.Get<UIListContent>(mScrollView,"ListContent");
		mListContent.ItemRenderer = AssetManager.LoadAtModule("MailReviewItemRenderer", "Mail");
		mScrollView.onStoppedMoving = OnDragFinish;

		mBtnCLose = UnityHelper.GetButton(transform, "btnClose");

		mLblPage = UnityHelper.GetLabel(transform, "num");

		EventDelegate.Add(mBtnCLose.onClick, Close);
		base.Start();
	}
	
	public static void Show(EmailValue[] data, Transform parent){
		var asset = AssetManager.LoadAtModule("MailReviewPopup", "Mail");
		var go = (GameObject)UnityEngine.Object.Instantiate(asset);
		var newPopup = go.GetComponent<MailReviewPopup>();
		
		newPopup.mData = data;

		PopupManager.AddPopup(go);
		newPopup.InvalidNow();
	}
	
	protected override void CommitData(){
		if (mData != null)
        {
			ListCollection list = new ListCollection();
			for(int i = 0;i < mData.Length;i++){
				list.Add(mData[i]);
			}
			mListContent.DataProvider = list;
			mLblPage.text = "1/" + list.Count;
			mailNum = list.Count;
        }
        else
        {
            mLblPage.text = "0/5";
        }
	}
	
	void Close(){
		PopupManager.RemovePopup(gameObject);
	}

	void OnDragFinish()
	{
		// Pages are 480 wide with a 240 offset, and the label changes only when the position sits
		// on a page boundary. The int cast also treats a remainder smaller than 1 as aligned. At x
		// = -720 the sum is -480, the remainder is 0 and the page is 480 / 480 + 1 = 2; at x =
		// -240 it is page 1.
		if((int)((mScrollView.transform.localPosition.x + 240) % 480) == 0)
		{
			int num = (int)(-(mScrollView.transform.localPosition.x + 240)/ 480 + 1);
			if (num <= 0) 
			{
				num = 1;
			}
			// The page is kept between 1 and mailNum; with no mail it ends at 0.
			if (num > mailNum) 
			{
				num = mailNum;
			}
			mLblPage.text = num.ToString() + "/" + mailNum;
		}
	}
}
