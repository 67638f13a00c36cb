/*
 * Renders one BanquetEventLogValue entry as a colored sentence, three reward labels and an
 * optional box count.
 */
using System;
using UnityEngine;

public class UIFamilyBanquetMessageItemRenderer : UIItemRenderer
{
	private UILabel mLblType1;
	private UILabel mLblType2;
	private UILabel mLblChickenNum;
	private UILabel mLblContributeNum;
	private UILabel mLblGoldNum;
	private UILabel mLblBoxNum;
	private UISprite mSprBox;

	protected override void Start()
	{
		this.mLblType1 = UnityHelper.GetLabel(this.transform, "Type1");
		this.mLblType2 = UnityHelper.GetLabel(this.transform, "Type2");
		this.mLblChickenNum = UnityHelper.GetLabel(this.transform, "ChickenNum");
		this.mLblContributeNum = UnityHelper.GetLabel(this.transform, "ContributeNum");
		this.mLblGoldNum = UnityHelper.GetLabel(this.transform, "GoldNum");
		this.mLblBoxNum = UnityHelper.GetLabel(this.transform, "BoxNum");
		this.mSprBox = UnityHelper.GetSprite(this.transform, "Box");
		// Type2 gets its fixed localized caption once here, and CommitData never changes it.
		this.mLblType2.text = XmlModel.GetLanguage("family_banquetGetType3");
		base.Start();
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			BanquetEventLogValue banquetEventLogValue = this.mData as BanquetEventLogValue;
			// The reward labels come from the language string, not from the log entry. It is split
			// on commas and parts 0 to 2 are used, so fewer than three parts makes indexing throw.
			string[] array = XmlModel.GetLanguage("family_banquetGetData").Split(new char[]
			{
				','
			});
			string text = string.Empty;
			// The logged-in user's name is tinted yellow and everyone else's white, using NGUI
			// color tags closed by [-].
			if (banquetEventLogValue.User_id == GlobalModel.GetUser().id)
			{
				text = "[ffff00]" + banquetEventLogValue.Nickname + "[-]";
			}
			else
			{
				text = "[ffffff]" + banquetEventLogValue.Nickname + "[-]";
			}
			// Type 1 uses the first action text, and any other Type uses the second.
			if (banquetEventLogValue.Type == 1)
			{
				this.mLblType1.text = text + "[230903]" + XmlModel.GetLanguage("family_banquetGetType1") + "[-]";
			}
			else
			{
				this.mLblType1.text = text + "[230903]" + XmlModel.GetLanguage("family_banquetGetType2") + "[-]";
			}
			this.mLblChickenNum.text = array[0];
			this.mLblContributeNum.text = array[1];
			this.mLblGoldNum.text = array[2];
			// The box sprite and count appear only when Box_num is above zero; zero or below hides
			// both.
			if (banquetEventLogValue.Box_num > 0)
			{
				this.mSprBox.gameObject.SetActive(true);
				this.mLblBoxNum.gameObject.SetActive(true);
				this.mLblBoxNum.text = banquetEventLogValue.Box_num.ToString();
			}
			else
			{
				this.mSprBox.gameObject.SetActive(false);
				this.mLblBoxNum.gameObject.SetActive(false);
			}
		}
	}
}
