/*
 * Renders one ApplyListData row with a head sprite, level and name, plus agree and refuse buttons.
 * Each button click plays the button sound and sends the inner value to eventHandler.
 */
using UnityEngine;

public class UIFamilyApplyItemRenderer : UIItemRenderer
{
	private UISprite mSprHead;
	private UISprite mSprBack;
	private UILabel mLblLevel;
	private UILabel mLblName;
	private UILabel mLblAgree;
	private UILabel mLblRefuse;
	private UIButton mBtnAgree;
	private UIButton mBtnRefuse;

	protected override void Start()
	{
		this.mSprHead = UnityHelper.GetSprite(this.transform, "Head");
		this.mSprBack = UnityHelper.GetSprite(this.transform, "BackGround");
		this.mLblLevel = UnityHelper.GetLabel(this.transform, "Level");
		this.mLblName = UnityHelper.GetLabel(this.transform, "Name");
		this.mLblAgree = UnityHelper.GetLabel(this.transform, "Btn_agree/Label");
		this.mLblRefuse = UnityHelper.GetLabel(this.transform, "Btn_refuse/Label");
		// Button captions are set once here from localized strings, not on each data commit.
		this.mLblAgree.text = XmlModel.GetLanguage("family_agree");
		this.mLblRefuse.text = XmlModel.GetLanguage("family_refuse");
		this.mBtnAgree = UnityHelper.GetButton(this.transform, "Btn_agree");
		this.mBtnRefuse = UnityHelper.GetButton(this.transform, "Btn_refuse");
		// Listeners are registered in Start, so each renderer adds them once.
		EventDelegate.Add(this.mBtnAgree.onClick, new EventDelegate.Callback(this.OnClickAgree));
		EventDelegate.Add(this.mBtnRefuse.onClick, new EventDelegate.Callback(this.OnClickRefuse));
		base.Start();
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			ApplyListData applyListData = this.mData as ApplyListData;
			// Head sprite names are "h" followed by avatraID, so 12 gives "h12".
			this.mSprHead.spriteName = "h" + applyListData.value.avatraID.ToString();
			this.mLblLevel.text = applyListData.value.level.ToString();
			this.mLblName.text = applyListData.value.nickName.ToString();
			// Stripes the list by index: index 0 hides the background and index 1 shows it.
			if (applyListData.index % 2 == 0)
			{
				this.mSprBack.gameObject.SetActive(false);
			}
			else
			{
				this.mSprBack.gameObject.SetActive(true);
			}
		}
	}

	private void OnClickAgree()
	{
		AudioManager.PlayButtonSound();
		// The payload is the inner value, so handlers get the applicant record without the
		// wrapper's index.
		this.eventHandler("agree", new object[]
		{
			(this.mData as ApplyListData).value
		});
	}

	private void OnClickRefuse()
	{
		AudioManager.PlayButtonSound();
		this.eventHandler("refuse", new object[]
		{
			(this.mData as ApplyListData).value
		});
	}
}
