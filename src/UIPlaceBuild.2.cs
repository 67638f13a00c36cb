/*
 * Draws one player's place on the region map from a PlaceValue. The select marker and skin index 1
 * appear only for the current user's own place, and the box appears when trbox is 1. The name is
 * colored by the title earned from hostile points, with the family name on a first line when there
 * is one. Clicks on builds whose id is in one range check the player's level before opening the
 * build menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPlaceBuild : UIBuild
{
	private GameObject mSelect;
	private GameObject mBox;
	private UIFamilyEM mFamilyEM;

	private List<XmlRegionTitle> mTitles;
	
	protected override void Start()
	{
		mTitles = XmlModel.GetAll<XmlRegionTitle>();
		mSelect = UnityHelper.GetObject(transform,"Select");
		mBox = UnityHelper.GetObject(transform,"Box");
		mFamilyEM = UnityHelper.Get<UIFamilyEM>(transform,"FamilyEM");
		
		base.Start();
	}

	protected override void CommitData ()
	{
		UserValue user = GlobalModel.GetUser();
		if(mData != null)
		{
			PlaceValue vo = mData as PlaceValue;
			bool IsSelf = (user.id == vo.user_id);
			mSelect.SetActive(IsSelf);
			mBox.SetActive(vo.trbox==1);
			// Own place picks skin 1 and any other place picks skin 0. mXml.skin below reflects
			// that choice.
			mXml.index =(IsSelf)?1:0;
			var title = GetTitleByPoint(vo.hostile);
			// Without a title, the name gets no color prefix, but "[-]" is still appended.
			string titleColor = (title != null) ? title.title_color : string.Empty;
			if(vo.family_name != string.Empty)
			{
				mFamilyEM.gameObject.SetActive(true);
				mFamilyEM.SetData(vo.huid,string.Empty);
				mLbName.text = "[ffff00]" + vo.family_name + "[-]" + "\n" + titleColor + vo.nickname + "[-]";
			}
			else
			{
				mFamilyEM.gameObject.SetActive(false);
				mLbName.text = titleColor + vo.nickname + "[-]";
			}
			mBuild.spriteName = mXml.skin;
			mBuild.MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// Walks the title table in order and keeps the last entry whose point is not above the given
	/// value. It stops at the first entry above it. With points 0, 100 and 300, a value of 150
	/// gives the 100 title. A value below the first entry gives null.
	/// </summary>
	XmlRegionTitle GetTitleByPoint(int point)
	{
		XmlRegionTitle title = null;
		foreach(var item in mTitles)
		{
			if(point < item.point)
			{
				break;
			}
			title = item;
		}
		return title;
	}
	
	protected override void OnClickBuild (GameObject go)
	{	
		// The braceless if applies the level check only to ids strictly between 12000000 and
		// 13000000. The base click handler runs for every id.
		if(mXml.id<13000000&&mXml.id>12000000)
		if(GlobalModel.GetUser().level<mXml.open_point)
		{
			LabelAlert.Show(string.Format(XmlModel.GetLanguage("com_playeropen"), mXml.open_point), null);
		}else
		{
			BuildMenuPopup.Show(this, 0f, 100f, false);
		}
		base.OnClickBuild (go);
	}
}
