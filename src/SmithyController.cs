/*
 * Builds the smithy window's tabs: building description and strengthening always, compose and
 * enchant only once the user's level reaches the open_point of the "Compose" and "Enchant" entries
 * in CityModel, and during the guide it tells GuideModel "OpenSmithy".
 */
using UnityEngine;

public class SmithyController :Window
{	
	private CityModel mCityModel;
	
	protected override void InitView()
	{
		mCityModel = ModelManager.GetModel<CityModel> ();
		AddView (XmlModel.GetLanguage ("smithy_title"), "menu_jianzhu", LoadAtModule ("BuildDecsView", "City"), false, 0, false);
		AddView (XmlModel.GetLanguage ("smithy_strengthen"), "menu_qianghua", Load ("SmithyStrengthenView"), false, 0, true);
		
		if (GlobalModel.GetUser().level >= mCityModel.GetXmlByName ("Compose").open_point)
		{	
			AddView (XmlModel.GetLanguage ("smithy_compose"), "menu_hecheng", Load ("SmithyComposeView"), false, 0, false);	
		}
		
		if (GlobalModel.GetUser().level >= mCityModel.GetXmlByName ("Enchant").open_point)
		{
			AddView (XmlModel.GetLanguage ("smithy_enchant"), "menu_fumo", Load ("SmithyEnchantView"), false, 0, false);	
		}

        if (GlobalModel.GetUser().isGuide)
        {
            ModelManager.GetModel<GuideModel>().NotifyAnObserver("OpenSmithy");
        }
	}


	
}
