/*
 * Renders one BattleCityRankingInfoListData row with its nickname and Num, and gives low indexes a
 * colored backdrop.
 */
using UnityEngine;

public class UIFamilyCityKillBangItemRenderer : UIItemRenderer
{
	private UILabel mLblName;
	private UILabel mLblNum;
	private UISprite mSprBack;

	protected override void Start()
	{
		this.mLblName = UnityHelper.GetLabel(this.transform, "Name");
		this.mLblNum = UnityHelper.GetLabel(this.transform, "Num");
		this.mSprBack = UnityHelper.GetSprite(this.transform, "BackGround");
		base.Start();
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			BattleCityRankingInfoListData battleCityRankingInfoListData = this.mData as BattleCityRankingInfoListData;
			this.mLblName.text = battleCityRankingInfoListData.value.Nickname;
			this.mLblNum.text = battleCityRankingInfoListData.value.Num.ToString();
			// An index of 3 or below shows an "orange" sprite named by the index, so index 2 uses
			// "orange2". Above 3, odd indexes show "panel2" and even indexes hide the background.
			if (battleCityRankingInfoListData.index > 3)
			{
				if (battleCityRankingInfoListData.index % 2 == 0)
				{
					this.mSprBack.gameObject.SetActive(false);
				}
				else
				{
					this.mSprBack.gameObject.SetActive(true);
					this.mSprBack.spriteName = "panel2";
				}
			}
			else
			{
				this.mSprBack.gameObject.SetActive(true);
				this.mSprBack.spriteName = "orange" + battleCityRankingInfoListData.index.ToString();
			}
		}
	}
}
