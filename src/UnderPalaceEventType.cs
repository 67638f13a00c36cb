/// <summary>
/// Eight distinct string constants. Several values are worded differently from their constant
/// names, so string matching must use the values as written, not the names.
/// </summary>
public class UnderPalaceEventType
{
	public const string GET_PALACE_LIST_SUCCEE = "Get_palace_list_succee";
	public const string ENTER_PALACE = "Enter_palace";
	public const string RESET_BACK = "Reset_back";
	public const string RELIVE_BACK = "Relive_back";
	public const string CLICK_ENTER_BUTTON = "ClickEnterButton";
	public const string CLICK_ENTER_BATTLE = "ClickEnterBattle";
	public const string FINSHI_THIS_BATTLE = "FinishThisBattle";
	public const string BUY_ENTER_PALACE = "BuyEnterPlace";
}
