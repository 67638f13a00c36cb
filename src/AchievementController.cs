/// <summary>
/// Hides the tab strip, sets the localized window title, and forwards view setup and teardown
/// through CallMethod.
/// </summary>
public class AchievementController : Window
{
	public AchievementController()
	{
	}
	
	protected override void InitView()
	{
		HideTab();
		title = XmlModel.GetLanguage("achievement_title");
		CallMethod("InitView");
	}

	protected override void OnDestroy()
	{
		CallMethod("OnDestroy");
	}
}
