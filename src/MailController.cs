/*
 * Builds the mail window with tabs for system, battle and friend mail, each showing a badge with
 * its unread count when that count is above zero, plus a write tab. The model's isOtherOpen flag
 * makes the write tab the starting one. Closing resets that flag, clears the city's mail flag and
 * rechecks the global flags.
 */
using UnityEngine;

public class MailController : Window
{
	private MailModel mModel;

	/// <summary>
	/// Twelve localized strings, read when the class is first initialised, so the language data
	/// must be loaded by then.
	/// </summary>
	public static string[] mailData = new string[] { XmlModel.GetLanguage("mail_day1"), XmlModel.GetLanguage("mail_day2"), XmlModel.GetLanguage("mail_day3"), XmlModel.GetLanguage("mail_day4"), XmlModel.GetLanguage("mail_day5"), XmlModel.GetLanguage("mail_day6"), XmlModel.GetLanguage("mail_day7"), XmlModel.GetLanguage("mail_day8"), XmlModel.GetLanguage("mail_day9"), XmlModel.GetLanguage("mail_day10"), XmlModel.GetLanguage("mail_day11"), XmlModel.GetLanguage("mail_day12")};


	protected override void InitView()
	{
		mModel = ModelManager.GetModel<MailModel>();
		AddView(XmlModel.GetLanguage("mail_sys"), "menu_youjianxitong", Load("MailSystemInfoView"), mModel.systemMailNum > 0, mModel.systemMailNum);
		AddView(XmlModel.GetLanguage("mail_zhan"), "menu_youjianzhanbao", Load("MailSystemInfoView"), mModel.battleMailNum > 0, mModel.battleMailNum);
		AddView(XmlModel.GetLanguage("mail_friend"), "menu_youjianhaoyou", Load("MailFriendInfoView"), mModel.friendMailNum > 0, mModel.friendMailNum);
		AddView(XmlModel.GetLanguage("mail_write"), "menu_youjianxiexin", Load("MailWriteView"));
		selectIndex = mModel.isOtherOpen ? 3 : 0;
	}

	protected override void OnClose(GameObject go)
	{
		CityController.RemoveFlag("Mail");
		ModelManager.GetModel<GlobalModel>().CheckMoreFlag();
		mModel.isOtherOpen = false;
		base.OnClose(go);
	}


}
