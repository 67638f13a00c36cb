/*
 * Renders one BattleCityApplyInfoBaseData row with its level and nickname. The row is striped by
 * index and marked when it belongs to the logged-in user.
 */
using UnityEngine;

public class UIFamilyCityRedyItemRenderer : UIItemRenderer
{
	private UILabel mLblLevel;
	private UILabel mLblName;
	private UISprite mSprBack;
	private UISprite mSprSelf;

	protected override void Start()
	{
		this.mLblLevel = UnityHelper.GetLabel(this.transform, "Level");
		this.mLblName = UnityHelper.GetLabel(this.transform, "Name");
		this.mSprBack = UnityHelper.GetSprite(this.transform, "BackGround");
		this.mSprSelf = UnityHelper.GetSprite(this.transform, "Self");
		base.Start();
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			BattleCityApplyInfoBaseData battleCityApplyInfoBaseData = this.mData as BattleCityApplyInfoBaseData;
			this.mLblLevel.text = battleCityApplyInfoBaseData.value.Level.ToString();
			this.mLblName.text = battleCityApplyInfoBaseData.value.Nickname;
			// An even index hides the background and an odd one shows it.
			if (battleCityApplyInfoBaseData.index % 2 == 0)
			{
				this.mSprBack.gameObject.SetActive(false);
			}
			else
			{
				this.mSprBack.gameObject.SetActive(true);
			}
			// Self is shown only when Userid equals the current user's id from GlobalModel.
			if (battleCityApplyInfoBaseData.value.Userid == GlobalModel.GetUser().id)
			{
				this.mSprSelf.gameObject.SetActive(true);
			}
			else
			{
				this.mSprSelf.gameObject.SetActive(false);
			}
		}
	}
}
