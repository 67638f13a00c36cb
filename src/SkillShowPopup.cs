/*
 * Shows a skill-book detail popup for a CommonRewardValue. It looks up the XmlEquip by id, then
 * fills the name, quality, job limit, quality limit, description and item cell. Show registers the
 * popup under the given parent, sets Data and calls InvalidNow. Clicking the popup root closes it.
 * Any other data type leaves the labels untouched.
 */
using UnityEngine;
public class SkillShowPopup : UIAutoCommitBehaviour
{
	protected object mData;
	private UILabel mLblName;
	private UILabel mLblJobLimit;
	private UILabel mLblQulityLimit;
	private UILabel mLblSkillDesc;
	private UILabel mLblQulity;
	private UILabel mLblSkil;
	private UIItemItemRenderer mItem;
	

	protected override void Start()
	{
		mLblName = UnityHelper.GetLabel(transform, "name");
		mLblQulity = UnityHelper.GetLabel(transform, "quality");
		mLblJobLimit = UnityHelper.GetLabel(transform, "joblimit");
		mLblQulityLimit = UnityHelper.GetLabel(transform, "qualitylimit");
		mLblSkillDesc = UnityHelper.GetLabel(transform, "desc");
		mLblSkil = UnityHelper.GetLabel(transform, "jineng");
		mLblSkil.text = XmlModel.GetLanguage("generalsHeroPopu_skillDecsShow"); 
		mItem = UnityHelper.Get<UIItemItemRenderer>(transform, "Item");
		// The listener sits on the root object, so any click on the popup closes it.
		UIEventListener.Get(gameObject).onClick = ClickConfirm;
		base.Start();
	}

	protected override void CommitData()
	{
		if(mData is CommonRewardValue)
		{
			CommonRewardValue value = mData as CommonRewardValue;
			XmlEquip xmlitem = XmlModel.Get<XmlEquip>(value.id);
			mLblName.text = xmlitem.item_name;
			mLblQulity.text = xmlitem.quality;
			// Only the first career is shown, so careers needs at least one entry.
			mLblJobLimit.text = XmlModel.GetLanguage("bag_zhiyexianzhi") + XmlHero.Arms(xmlitem.careers[0]);
			mLblQulityLimit.text = XmlModel.GetLanguage("bag_pinzhixianzhi") + string.Format(XmlModel.GetLanguage("bag_wujiangji"), xmlitem.general_quality);
			mLblSkillDesc.text = xmlitem.description;
			mItem.Data = value;
		}
	}

	private void ClickConfirm(GameObject go)
	{
		PopupManager.RemovePopup(gameObject, true);
	}

	public object Data
	{
		get
		{
			return mData;
		}
		set
		{
			mData = value;
		}
	}

	public static void Show(object data,Transform parent)
	{
		GameObject prefab = AssetManager.LoadAtControls("SkillShowPopup");
		GameObject go = Object.Instantiate<GameObject>(prefab);
		PopupManager.AddPopup(go, true, false, parent);
		SkillShowPopup script = go.GetComponent<SkillShowPopup>();
		script.Data = data;
		script.InvalidNow();
	}
}
