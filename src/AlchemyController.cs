/*
 * Alchemy window whose InitView adds two tabs, each with a localized title, a sprite name and a
 * loaded view; its OnDestroy override is empty.
 */
using UnityEngine;

public class AlchemyController : Window {

	protected override void InitView ()
	{
		AddView (XmlModel.GetLanguage ("alchemy_Title1"), "menu_yaoji",Load ("AlchemyView"),false,0,false);
		AddView (XmlModel.GetLanguage ("alchemy_Title2"), "menu_hecheng",Load ("AlchemyMedicineView"),false,0,true);
	}
	
	protected override void OnDestroy ()
	{
	}
}
