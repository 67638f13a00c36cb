/*
 * List row for one friend entry. Start finds the buttons, labels, family emblem and avatar sprite,
 * and CommitData fills them from mData as a FriendData. The button texts depend on the row's tag,
 * but the two buttons always raise Send_email and Delete_te_friends with the whole row data,
 * leaving the caller to tell the cases apart.
 */
using UnityEngine;

public class UIFriendItemRenderer : UIItemRenderer
{
	UIButton mBtnSend;
	UIButton mBtnDelete;
	UILabel mLblShow;
	UILabel mLblSend;
	UILabel mLblDelete;
	UILabel mLblLevel;
	UIFamilyEM mIcon;
	UISprite mSpIcon;
	
	protected override void Start()
	{
		mBtnSend = UnityHelper.GetButton(transform,"send");
		EventDelegate.Add(mBtnSend.onClick,ClickSendEmail);
		mLblSend = UnityHelper.GetLabel(mBtnSend,"Label");
		mBtnDelete = UnityHelper.GetButton(transform,"delete");
		EventDelegate.Add(mBtnDelete.onClick,ClickDeleteEmail);
		mLblDelete = UnityHelper.GetLabel(mBtnDelete,"Label");
		mLblShow = UnityHelper.GetLabel(transform,"heroShow/Label");
		mLblLevel = UnityHelper.GetLabel(transform,"hero/Level");
		mIcon = UnityHelper.Get<UIFamilyEM>(transform,"hero/Lianmeng");
		mSpIcon = UnityHelper.GetSprite(transform,"hero/Icon");
		
		base.Start();
	}
	
	protected override void CommitData()
	{
		// A null mData leaves the row's previous texts in place.
		if(mData != null)
		{
			FriendData f = mData as FriendData;
			// Tag 0 shows send-mail and delete; any other tag shows agree and refuse on the same
			// buttons.
			if(f.tag == 0)
			{
				mLblSend.text = XmlModel.GetLanguage("family_sendMail");
				mLblDelete.text = XmlModel.GetLanguage("friend_delete");
			}
			else{
				mLblSend.text = XmlModel.GetLanguage("family_agree");
				mLblDelete.text = XmlModel.GetLanguage("family_refuse");
			}
			XmlBuild build = XmlModel.Get<XmlBuild>(f.mValue.place_id);
			// Without a building for place_id, the coordinate line carries only its label, so this
			// format has nine slots instead of ten.
			if(build == null)
			{
				mLblShow.text = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}",XmlModel.GetLanguage("friend_name"),f.mValue.nickname,
				                              "\n",XmlModel.GetLanguage("town_coordinate"),"\n",XmlModel.GetLanguage("friend_zhan"),f.mValue.power,"\n",XmlModel.GetLanguage("town_alliance"));
			}
			else
			{
				mLblShow.text = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}",XmlModel.GetLanguage("friend_name"),f.mValue.nickname,
				                              "\n",XmlModel.GetLanguage("town_coordinate"),build.name,"\n",XmlModel.GetLanguage("friend_zhan"),f.mValue.power,"\n",XmlModel.GetLanguage("town_alliance"));
			}
			mLblLevel.text = f.mValue.level.ToString();
			mIcon.SetData(f.mValue.huid,f.mValue.family_name);
			// For example, avatarID 3 selects the sprite named h3.
			mSpIcon.spriteName = "h" + f.mValue.avatarID;
		}
	}
	
	void ClickSendEmail()
	{
		if(eventHandler != null)
		{
			eventHandler("Send_email",mData);
		}
	}
	
	void ClickDeleteEmail()
	{
		if(eventHandler != null)
		{
			eventHandler("Delete_te_friends",mData);
		}
	}
}
