/*
 * Item renderer that holds a nested list of mail label rows. When a row is chosen, it passes the
 * data on as "ChooseFriendName", cast to string, which is null for non-string data.
 */
using UnityEngine;

public class UIMailFriendItemRenderer : UIItemRenderer
{
	private UIListContent mListContent;
	protected override void Start()
	{
		mListContent = UnityHelper.Get<UIListContent>(transform, "ScrollView/ListContent");
		mListContent.ItemRenderer = AssetManager.LoadAtModule("MailLabelItemRenderer", "Mail");
		mListContent.eventHandler = OnChooseNames;
		base.Start();
	}
	protected override void CommitData()
	{
		if (mData != null)
		{

		}
	}

	void OnChooseNames(string type, object data)
	{
		var mailName = data as string;
		if (eventHandler != null)
		{
			eventHandler.Invoke("ChooseFriendName", mailName);
		}
	}
}
