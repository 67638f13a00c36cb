/*
 * Renders one equipment row for selection with an icon, level, the hero wearing it and a light
 * shown while isSelect is set; a click sends "Select" twice, first with the ItemValue and then
 * with the row's local position.
 */
using UnityEngine;

public class UISmithyItemEquipmentRender : UIItemRenderer
{
	private UIItemItemRenderer mItemItemRenderer;
	private UISprite mSprLight;
	private UILabel mlblName;
	private UILabel mLblLv;
	private UILabel mLblHero;
	
	protected override void Start()
	{
		mItemItemRenderer = UnityHelper.Get<UIItemItemRenderer> (transform, "ItemItemRender");
		mSprLight = UnityHelper.GetSprite (transform, "light");
		mlblName = UnityHelper.GetLabel (transform, "LblName");
		mLblLv = UnityHelper.GetLabel (transform, "LblLv");
		mLblHero = UnityHelper.GetLabel (transform, "LblHeroEquip");
		UIEventListener.Get (gameObject).onClick = this.OnClickItem;
		
		base.Start ();
	}
	
	protected override void CommitData()
	{
		if (mData != null)
		{
			ItemValue itemValue = mData as ItemValue;
			// isSelect is cleared only while the icon data is assigned and then restored, so the
			// light below still follows it.
			if (itemValue.isSelect)
			{
				itemValue.isSelect = false;
				mItemItemRenderer.Data = "7" + "," + itemValue.item_id + "," + 1;
				itemValue.isSelect = true;
			}
			else
			{
				mItemItemRenderer.Data = "7" + "," + itemValue.item_id + "," + 1;
			}
            mlblName.text = XmlModel.GetLanguage("smithy_stringthen_equipment");
			mLblLv.text = XmlModel.GetLanguage("smithy_lv") + itemValue.intensifyLv;
			// A nonzero hero_id shows the hero's quality-coloured name and the
			// "smithy_stringthen_equipment" label; if XmlHero has no entry, the hero text keeps
			// its previous value.
			if (itemValue.hero_id != 0)
			{
				XmlHero xmlHero = XmlModel.Get<XmlHero> (itemValue.hero_id);
				if (xmlHero != null)
				{
					mLblHero.text = ColorConfig.QulityStr [xmlHero.quality_id] + xmlHero.name + "[-]";
				}
				mlblName.gameObject.SetActive (true);
			}
			else
			{
				mLblHero.text = string.Empty;
				mlblName.gameObject.SetActive (false);
			}
			
			mSprLight.gameObject.SetActive (itemValue.isSelect);
		}
	}

	private void OnClickItem(GameObject go)
	{
		if (eventHandler != null)
		{
			ItemValue itemValue = mData as ItemValue;
			eventHandler("Select", itemValue);
			eventHandler("Select", gameObject.transform.localPosition);
		}
	}
}
