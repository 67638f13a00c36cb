/// <summary>
/// Builds the training window from the shared City building description view and the recruit view.
/// </summary>
public class TrainingController : Window
{
    protected override void InitView()
    {
        AddView(XmlModel.GetLanguage("city_bing"), "menu_jianzhu", LoadAtModule("BuildDecsView","City"), false);
        AddView(XmlModel.GetLanguage("city_zhengbing"),"menu_zhengbing", Load("TrainingRecruitView"), false);
    }
}
