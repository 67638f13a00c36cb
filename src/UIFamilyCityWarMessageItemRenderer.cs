/*
 * Renders one BattleCityWarOrderInfoData line by filling a localized template with the highlighted
 * nickname and Num.
 */
using UnityEngine;

public class UIFamilyCityWarMessageItemRenderer : UIItemRenderer
{
	private UILabel mLblDesc;
	private UISprite mSprBack;

	protected override void Start()
	{
		this.mLblDesc = UnityHelper.GetLabel(this.transform, "Label");
		this.mSprBack = UnityHelper.GetSprite(this.transform, "BackGround");
		base.Start();
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			BattleCityWarOrderInfoData battleCityWarOrderInfoData = this.mData as BattleCityWarOrderInfoData;
			// The nickname is wrapped in a color tag before formatting; it fills {0} and Num fills
			// {1}.
			this.mLblDesc.text = string.Format(XmlModel.GetLanguage("family_cityWarMessageDesc"), "[fed46e]" + battleCityWarOrderInfoData.value.Nickname + "[-]", battleCityWarOrderInfoData.value.Num.ToString());
			// An even index shows the background and an odd one hides it.
			if (battleCityWarOrderInfoData.index % 2 == 0)
			{
				this.mSprBack.gameObject.SetActive(true);
			}
			else
			{
				this.mSprBack.gameObject.SetActive(false);
			}
		}
	}
}
