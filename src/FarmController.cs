/*
 * Window with one tab that loads BuildDecsView from the City module.
 */
using UnityEngine;

public class FarmController : Window
{
	protected override void InitView()
	{
		AddView(XmlModel.GetLanguage("city_farm"),"menu_menu_baoku",LoadAtModule("BuildDecsView","City"));
	}

}
