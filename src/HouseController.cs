/// <summary>
/// Window holding a single building-description view loaded from the City module.
/// </summary>
public class HouseController:Window
{
	protected override void InitView()
	{
        AddView(XmlModel.GetLanguage("city_house"), "menu_jianzhu", LoadAtModule("BuildDecsView", "City"), false);
	}
}
