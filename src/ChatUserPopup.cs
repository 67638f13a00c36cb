/*
 * Shows a player card for a chat sender, with buttons to add them as a friend, write mail or start
 * a private chat. Show instantiates the popup and passes the data through SetData, which marks it
 * for commit. CommitData then fills the head, name, title, place, family and power labels. Each
 * action button calls its model with the player's nickname and then destroys the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatUserPopup : UIAutoCommitBehaviour
{
	private UISprite mHead;
	private UILabel mLbName;
	private UILabel mLbLevel;
	private UILabel mLbTitle;
	private UILabel mLbPlace;
	private UILabel mLbFamily;
	private UILabel mLbPower;

	private List<XmlRegionTitle> mTitles;
	private ChatDataValue mData;
	private ChatDataValue mValue;

	private FriendModel mFriendModel;
	private MailModel mMailModel;

	protected override void Start()
	{
		// The title table, read in order by GetTitleByPoint.
		mTitles = XmlModel.GetAll<XmlRegionTitle>();
		mFriendModel = ModelManager.GetModel<FriendModel>();
		mMailModel = ModelManager.GetModel<MailModel>();

		mHead = UnityHelper.GetSprite(transform, "Head/Icon");
		mLbName = UnityHelper.GetLabel(transform, "Info/lbName");
		mLbLevel = UnityHelper.GetLabel(transform, "Info/lbLevel");
		mLbTitle = UnityHelper.GetLabel(transform, "Info/lbTitle");
		mLbPlace = UnityHelper.GetLabel(transform, "Info/lbPlace");
		mLbFamily = UnityHelper.GetLabel(transform, "Info/lbFamily");
		mLbPower = UnityHelper.GetLabel(transform, "Info/lbPower");

		UIButton addBtn = UnityHelper.GetButton(transform, "btnFriend");
		EventDelegate.Add(addBtn.onClick, OnFriend);
		UnityHelper.GetLabel(addBtn.transform, "Label").text = XmlModel.GetLanguage("friend_add");

		UIButton writeBtn = UnityHelper.GetButton(transform, "btnMail");
		EventDelegate.Add(writeBtn.onClick, OnMail);
		UnityHelper.GetLabel(writeBtn.transform, "Label").text = XmlModel.GetLanguage("mail_write");

		UIButton privateBtn = UnityHelper.GetButton(transform, "btnPrivate");
		EventDelegate.Add(privateBtn.onClick, OnPrivate);
		UnityHelper.GetLabel(privateBtn.transform, "Label").text = XmlModel.GetLanguage("city_private");

		UIButton closeBtn = UnityHelper.GetButton(transform, "Background/btnClose");
		EventDelegate.Add(closeBtn.onClick, OnClose);

		base.Start();
	}

	protected override void CommitData()
	{
		// The type test also skips a null mData.
		if (mData is ChatDataValue)
		{
			mHead.spriteName = "h" + mData.avatarId;
			// Player-supplied names are escaped, so NGUI markup in them shows as plain text.
			mLbName.text = NGUIText.EscapeSymbols(mData.nickName);
			mLbLevel.text = "Lv. " + mData.level;

			// If the hostile value is below every title's threshold, this gives null and the title
			// label is left empty.
			XmlRegionTitle title = GetTitleByPoint(mData.hostile);
			mLbTitle.text = title != null ? ColorConfig.FormatText(title.title, title.title_color) : "";

			XmlBuild build = XmlModel.Get<XmlBuild>(mData.placeId);
			// The place text joins the building name, the region id and a language suffix.
			mLbPlace.text = build.name + mData.regionId + XmlModel.GetLanguage("place_qu");
			mLbFamily.text = XmlModel.GetLanguage("arena_guild2") + NGUIText.EscapeSymbols(mData.familyName);
			mLbPower.text = XmlModel.GetLanguage("town_zhan") + mData.power;
		}
	}

	/// <summary>
	/// Returns the last title whose point is at or below the value, stopping at the first higher
	/// one, so titles must be in ascending point order. With points 0, 100 and 300, a value of 150
	/// gives the title at 100.
	/// </summary>
	private XmlRegionTitle GetTitleByPoint(int point)
	{
		XmlRegionTitle result = null;
		foreach(XmlRegionTitle item in mTitles)
		{
			if (point < item.point)
				break;
			result = item;
		}
		return result;
	}

	private void OnFriend()
	{
		mFriendModel.RequestApplyFriend(mData.nickName);
		OnClose();
	}

	private void OnMail()
	{
		mMailModel.OpenView(true, mData.nickName);
		OnClose();
	}

	private void OnPrivate()
	{
		// The chat model stores the name and notifies "ShowPrivate", which switches an open chat
		// window to the private tab.
		ModelManager.GetModel<ChatModel>().SetPrivateChat(mData.nickName);
		OnClose();
	}

	private void OnClose()
	{
		Destroy(gameObject);
	}

	public void SetData(ChatDataValue data)
	{
		mData = data;
		InvalidNow();
	}

	/// <summary>
	/// Each call creates a new popup; no single instance is kept.
	/// </summary>
	public static void Show( ChatDataValue data )
	{
		GameObject prefab = AssetManager.LoadAtModule("ChatUserPopup", "Chat");
		GameObject go = GameObject.Instantiate(prefab) as GameObject;
		PopupManager.AddPopup(go, true);
		ChatUserPopup popup = go.GetComponent<ChatUserPopup>();
		popup.SetData(data);
	}
}
