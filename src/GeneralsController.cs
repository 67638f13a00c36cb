/*
 * Window that builds the generals tabs and, when destroyed, sends a close notification through
 * GeneralsModel. Five tabs are always added. The runes tab appears only once the user's level
 * reaches the Runes open point. GuideModel observers get OpenGenerals during guides or at exact
 * unlock levels.
 */
using UnityEngine;

public class GeneralsController:Window
{
	CityModel mCityModel;
	GlobalModel mGlobalModel;
	GeneralsModel mModel;
	protected override void InitView ()
	{
		mCityModel = ModelManager.GetModel<CityModel>();
		mGlobalModel = ModelManager.GetModel<GlobalModel>();
		mModel = ModelManager.GetModel<GeneralsModel>();
		AddView(XmlModel.GetLanguage("generalsHeroPopu_hero"),"menu_wujiang",Load("GeneralsEquipmentView"),false,0,true);
		AddView(XmlModel.GetLanguage("generalsHeroPopu_traning"),"menu_xunlian",Load("GeneralsTraningView"),mGlobalModel.isGeneralsFlag,0,true);
		AddView(XmlModel.GetLanguage("generalsHeroPopu_zhenfa"),"menu_fazhen",Load("GeneralsFormationView"),false,0,true); 
		AddView(XmlModel.GetLanguage("generalsHeroPopu_skilltitle"),"menu_jineng",Load("GeneralsSkillView"),false,0,true);
		AddView(XmlModel.GetLanguage("generalsHeroPopu_pei"),"menu_peiyang",Load("GeneralsCultureView"),false,0,true);

		int openLv = mCityModel.GetXmlByName("Runes").open_point;
		int lv = GlobalModel.GetUser().level;
		// For example, with an open point of 20, level 19 adds no runes tab, while level 20 adds
		// it and, by the check below, also notifies the guide.
		if(lv >= openLv)
		{
			AddView(XmlModel.GetLanguage("generalsHeroPopu_runes_title"),"menu_fuwen",Load("GeneralsRunesView"),false,0,true);
		}

		if(GlobalModel.GetUser().isGuide || 
		   lv == openLv ||
		   lv == mCityModel.GetXmlByName("Counsellor").open_point)
		{
			ModelManager.GetModel<GuideModel>().NotifyAnObserver("OpenGenerals",null);
		}
	}
	protected override void OnDestroy()
	{

		mModel.NotifyAnObserver("close",null);
	}
}
