/*
 * Shows one formation entry from a FormationData item: its sprite, name, level, description and
 * on/selected markers. Clicks go to eventHandler as ClickChoose with the same data.
 */
using UnityEngine;

public class UIGeneralsFormationItemRenderer : UIItemRenderer {

	private UILabel mName;
	private UILabel mLevel;
	private UILabel mIsOn;
	private UISprite mSpOn;
	private UISprite mOutLight ;
	private UISprite mSpZhenfa ;

	protected override void Start() {
		mName = UnityHelper.GetLabel(transform, "Name");
		mLevel = UnityHelper.GetLabel(transform, "Level");
		mIsOn = UnityHelper.GetLabel(transform, "IsOn");
		mSpOn = UnityHelper.GetSprite(transform, "SpOn");
		mOutLight = UnityHelper.GetSprite(transform, "OutLight");
		mSpZhenfa = UnityHelper.GetSprite(transform, "zhenfa");

		
		UIEventListener.Get(gameObject).onClick = OnChooseFormation;
		base.Start();
	}

	protected override void CommitData() {

		FormationData data = (mData as FormationData);
		// Without a formation, the labels keep whatever the previous data set.
		if (data.formation != null) {
			XmlFormation xmlFormation = XmlModel.Get<XmlFormation>(data.formation.id);

			// The formation id doubles as the sprite name.
			mSpZhenfa.spriteName = data.formation.id.ToString ();
			mName.text = data.formation.name;
			mLevel.text = "Lv." + data.level.ToString();
			mSpOn.gameObject.SetActive(data.is0n);
            // The description comes from the XmlFormation record, not from the formation object
            // itself.
            mIsOn.text = xmlFormation.desc_2;
			mOutLight.gameObject.SetActive(data.isSelecte);
		}
		
	}

    
	
	private void OnChooseFormation(GameObject go) {
	    if(eventHandler != null){
			eventHandler("ClickChoose",  mData);
		}
	}	
	
}
