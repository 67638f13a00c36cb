/// <summary>
/// A window with three tabs, added in order and each loaded by view name; isFirstCollect is read
/// and cleared by ProcessCollectController through its tab's window.
/// </summary>
public class ProcessController:Window
{

	public bool isFirstCollect = true;

	protected override void InitView ()
	{
		AddView(XmlModel.GetLanguage("city_up"),"menu_ziyuanshouji",Load("ProcessCollectResourceView"), false,0,true);
		AddView(XmlModel.GetLanguage("city_collect"),"menu_shegnji",Load("ProcessUpgradeView"),false,0,true);
		AddView(XmlModel.GetLanguage("city_free"),"menu_mianfei",Load("ProcessFreeActionsView"),false,0,false);
	}
}
