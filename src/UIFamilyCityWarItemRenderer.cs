/*
 * Renders one BattleCityFamilyInfoData row with the family name, Num, three icons and a striped
 * background.
 */
using System;
using UnityEngine;

public class UIFamilyCityWarItemRenderer : UIItemRenderer
{
	private UILabel mLblName;
	private UILabel mLblNum;
	private UISprite mSprIcon1;
	private UISprite mSprIcon2;
	private UISprite mSprIcon3;
	private UISprite mSprBack;

	protected override void Start()
	{
		this.mLblName = UnityHelper.GetLabel(this.transform, "Name");
		this.mLblNum = UnityHelper.GetLabel(this.transform, "Num");
		this.mSprIcon1 = UnityHelper.GetSprite(this.transform, "Icon/icon1");
		this.mSprIcon2 = UnityHelper.GetSprite(this.transform, "Icon/icon2");
		this.mSprIcon3 = UnityHelper.GetSprite(this.transform, "Icon/icon3");
		this.mSprBack = UnityHelper.GetSprite(this.transform, "BackGround");
		base.Start();
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			BattleCityFamilyInfoData battleCityFamilyInfoData = this.mData as BattleCityFamilyInfoData;
			this.mLblName.text = battleCityFamilyInfoData.value.Family_name;
			this.mLblNum.text = battleCityFamilyInfoData.value.Num.ToString();
			// Family_huId is split on commas, and its first three parts name the icons with the
			// prefixes 1_, 2_ and 3_. For example, "4,7,2" gives "1_4", "2_7" and "3_2". Fewer
			// than three parts makes indexing throw.
			string[] array = battleCityFamilyInfoData.value.Family_huId.Split(new char[]
			{
				','
			});
			this.mSprIcon1.spriteName = "1_" + array[0];
			this.mSprIcon2.spriteName = "2_" + array[1];
			this.mSprIcon3.spriteName = "3_" + array[2];
			// Unlike most lists, an even index shows the background here and an odd one hides it.
			if (battleCityFamilyInfoData.index % 2 == 0)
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
