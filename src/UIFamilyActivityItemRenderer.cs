/*
 * Renders one family activity row from an XmlActivityOpen entry. It compares the player's family
 * level with the activity's open_lv to either show a lock label or accept clicks.
 */
using UnityEngine;

public class UIFamilyActivityItemRenderer : UIItemRenderer
{
	private FamilyModel mModel;
	private UISprite mSprBack;
	private UILabel mLblFamilyLevel;
	private UILabel mLblName;
	private GameObject mGoBack;

	protected override void Start()
	{
		this.mModel = ModelManager.GetModel<FamilyModel>();
		this.mSprBack = UnityHelper.GetSprite(this.transform, "BackGround");
		this.mLblFamilyLevel = UnityHelper.GetLabel(this.transform, "FamilyLevel");
		this.mLblName = UnityHelper.GetLabel(this.transform, "Name");
		this.mGoBack = UnityHelper.GetObject(this.transform, "LevelBack");
		UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickItem);
		base.Start();
	}

	private void OnClickItem(GameObject go)
	{
		XmlActivityOpen xmlActivityOpen = this.mData as XmlActivityOpen;
		// Clicks are ignored until the family level reaches open_lv. At level 3 with open_lv 5
		// nothing is sent; at level 5 the row data goes out as clickItem.
		if (this.mModel.selfFamilyValue.familyVO.Level >= xmlActivityOpen.open_lv)
		{
			this.eventHandler("clickItem", new object[]
			{
				this.mData
			});
		}
	}

	protected override void CommitData()
	{
		if (this.mData != null)
		{
			XmlActivityOpen xmlActivityOpen = this.mData as XmlActivityOpen;
			this.mLblName.text = xmlActivityOpen.activity_name;
			// Below open_lv, the localized template receives open_lv and the LevelBack object is
			// shown. Otherwise the label is emptied and LevelBack is hidden.
			if (this.mModel.selfFamilyValue.familyVO.Level < xmlActivityOpen.open_lv)
			{
				this.mLblFamilyLevel.text = string.Format(XmlModel.GetLanguage("family_activityOpenFamilyLevel"), new object[]
				{
					xmlActivityOpen.open_lv
				});
				this.mGoBack.SetActive(true);
			}
			else
			{
				this.mLblFamilyLevel.text = string.Empty;
				this.mGoBack.SetActive(false);
			}
			// Each activity chooses its background sprite by its id.
			this.mSprBack.spriteName = xmlActivityOpen.activity_id.ToString();
		}
	}
}
