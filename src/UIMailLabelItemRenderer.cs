/*
 * Shows one friend name in a mail list with striped backgrounds, and reports a click as
 * "ChooseFriendName" with that name.
 */
using UnityEngine;

public class UIMailLabelItemRenderer : UIActualSizeItemRenderer
{
	private UILabel mLblShow;
	private UISprite mSpBg;
	private bool mIsInitialize = false;
	
	protected override void Start()
	{
		// Setup runs from Start or from CommitData, whichever comes first; the flag makes sure it
		// runs only once.
		if (!mIsInitialize)
		{
			Initialize();
		}
		

	}
	
	protected virtual void Initialize(){
		mLblShow = UnityHelper.GetLabel(transform,"Label");
		mSpBg = UnityHelper.GetSprite(this.transform, "borderBg1");
		mIsInitialize = true;
		
		UIEventListener.Get(gameObject).onClick = ClickChooseFriend;
		
		base.Start();
	}
	protected override void CommitData()
	{
		if (!mIsInitialize)
		{
			Initialize();
		}

		if (mData != null)
		{
			if(mData is EmailFriendData)
			{
				var name = (mData as EmailFriendData).friendName;
				mLblShow.text = name;
				// Even indexes show the background, so rows 0, 2 and 4 are shaded while rows 1 and
				// 3 are not.
				mSpBg.gameObject.SetActive((mData as EmailFriendData).index % 2 == 0);
			}
		}
	}

	void ClickChooseFriend(GameObject go)
	{
		if(eventHandler!=null && (mData as string) != string.Empty)
			eventHandler.Invoke("ChooseFriendName", (mData as EmailFriendData).friendName);
	}
}
