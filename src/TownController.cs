/// <summary>
/// Builds the town window from two localized views: the shared City building description, and the
/// castellan view.
/// </summary>
public class TownController : Window
{
    protected override void InitView()
    {
        AddView(XmlModel.GetLanguage("city_town"), "menu_jianzhu", LoadAtModule("BuildDecsView","City"), false);
        AddView(XmlModel.GetLanguage("city_chengzhu"), "menu_zhucheng", Load("TownCastellanView"), false, 0, true);

        // Only a user in the guide flow triggers "OpenTown", and it is sent after both views are
        // added.
        if (GlobalModel.GetUser().isGuide)
        {
            ModelManager.GetModel<GuideModel>().NotifyAnObserver("OpenTown", null);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
