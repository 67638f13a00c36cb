/// <summary>
/// Arena window: hides its tab, sets the localized arena title, then runs InitView through
/// CallMethod.
/// </summary>
public class ArenaController : Window
{
    protected override void InitView()
    {
        HideTab();
        title = XmlModel.GetLanguage("arena_arean");
        base.CallMethod("InitView", null);
    }

    protected override void OnDestroy()
    {
        base.CallMethod("OnDestroy", null);
    }
}
