/*
 * Builds the camp window with two tabs: a building-description view loaded from the City module,
 * and the CampAdvancedView prefab.
 */
using UnityEngine;

public class CampController : Window {

	protected override  void InitView()
	{
		this.AddView (XmlModel.GetLanguage ("city_traning"), "menu_jianzhu", LoadAtModule ("BuildDecsView", "City") as GameObject,false,0,false);
		this.AddView (XmlModel.GetLanguage ("city_jin"), "menu_jinjie", Load ("CampAdvancedView"),false,0,true);
	}
}
