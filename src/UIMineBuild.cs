/*
 * Map slot for one mine plot. CommitData marks plots owned by the current user, shows the owner's
 * name, family emblem and a protection flag on occupied plots, and picks the building sprite from
 * the plot's output type. A click opens MineDescPopup once the player's level reaches the slot's
 * open_point.
 */
using UnityEngine;

public class UIMineBuild : UIBuild {
	
	private GameObject mFlag;
	private GameObject mSelect;
	
	private UIFamilyEM mFamilyEM;
	
	protected override void Start() {
		mFlag = UnityHelper.GetObject(transform, "Flag");
		mSelect = UnityHelper.GetObject(transform, "Select");
		
		mFamilyEM = UnityHelper.Get<UIFamilyEM>(transform, "FamilyEM");
		
		base.Start();
	}
	
	protected override void CommitData()
	{
		UserValue mUser = GlobalModel.GetUser();
		// The flag starts hidden and is shown below only for an occupied, protected plot.
		mFlag.SetActive(false);
		if(mData != null)
		{
			FarmlandValue data = mData as FarmlandValue;
			bool Select = mUser.id == data.user_id;
			
			mSelect.SetActive(Select);
			// MineDescPopup reads this index: 1 for the player's own plot, 0 otherwise.
			mXml.index = Select ? 1:0;
			
			if(data.user_id != 0 )
			{
				mFlag.SetActive(data.protect_time > 0);
				mLbName.transform.parent.gameObject.SetActive(true);
				// A family name is shown in yellow above the nickname.
				if(data.family_name != string.Empty)
				{
					mFamilyEM.gameObject.SetActive(true);
					mFamilyEM.SetData(data.huid);
					mLbName.text = "[ffff00]"+data.family_name+"[-]\n"+data.nickname;
				}else
				{
					mFamilyEM.gameObject.SetActive(false);
					mLbName.text = data.nickname;
				}
			}else
			{
				mFamilyEM.gameObject.SetActive(false);
				mLbName.transform.parent.gameObject.SetActive(false);
			}
			// type is set by MineController.RefreshBuild before Data is assigned.
			mBuild.spriteName = XmlModel.Get<XmlPlaceOutput>(data.type).resources_model;
			mBuild.MakePixelPerfect ();
		}
	}
	
	protected override void OnClickBuild(GameObject go) {
		if(GlobalModel.GetUser().level< mXml.open_point)
		{
			LabelAlert.Show(string.Format(XmlModel.GetLanguage("com_playeropen"),mXml.open_point),null);
		}
		else
		{
			MineDescPopup.Show(this);
		}
		// The base click handler runs in both branches.
		base.OnClickBuild(go);
	}
}
