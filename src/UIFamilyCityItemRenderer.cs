/*
 * Renders one FamilyBattleCityBaseData entry. It looks up the XmlCityGain for its Cityid to get
 * the name and the city sprite. A click sends the row data as changeItem.
 */
using UnityEngine;

public class UIFamilyCityItemRenderer : UIItemRenderer
{
	private UILabel mLblName;
	private UILabel mLblStatus;
	private UISprite mSprSelected;
	private UISprite mSprBack;
	private UISprite mSprFlag;
	private UISprite mSprCity;

	protected override void Start()
	{
		this.mLblName = UnityHelper.GetLabel(this.transform, "Name");
		this.mLblStatus = UnityHelper.GetLabel(this.transform, "Status");
		this.mSprSelected = UnityHelper.GetSprite(this.transform, "Selected");
		this.mSprBack = UnityHelper.GetSprite(this.transform, "BackGround");
		this.mSprFlag = UnityHelper.GetSprite(this.transform, "Flag");
		this.mSprCity = UnityHelper.GetSprite(this.transform, "City");
		UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickItem);
		base.Start();
	}

	private void OnClickItem(GameObject go)
	{
		this.eventHandler("changeItem", new object[]
		{
			this.mData
		});
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			FamilyBattleCityBaseData familyBattleCityBaseData = this.mData as FamilyBattleCityBaseData;
			XmlCityGain byID = XmlModel.Get<XmlCityGain>(familyBattleCityBaseData.Value.Cityid);
			this.mLblName.text = byID.city_name;
			// Cityflag chooses both the status key and the flag sprite; flag 2 uses
			// "family_cityCityStatus2" and "cityflag2".
			this.mLblStatus.text = XmlModel.GetLanguage("family_cityCityStatus" + familyBattleCityBaseData.Value.Cityflag.ToString());
			this.mSprFlag.spriteName = "cityflag" + familyBattleCityBaseData.Value.Cityflag.ToString();
			this.mSprCity.spriteName = byID.city_id.ToString();
			// A selected row shows the Selected marker on a green backdrop and every other row
			// gets yellow. A change to isSelected only appears once the data is committed again.
			if (familyBattleCityBaseData.isSelected)
			{
				this.mSprSelected.gameObject.SetActive(true);
				this.mSprBack.spriteName = "status_green";
			}
			else
			{
				this.mSprSelected.gameObject.SetActive(false);
				this.mSprBack.spriteName = "status_yellow";
			}
		}
	}
}
