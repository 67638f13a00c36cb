/// <summary>
/// Per-level data row: coins, time and prosperity required, plus a trading value.
/// </summary>
public class XmlMarket
{
	public int level;
	public int coins_required;
	public int time_required;
	public int prosperity_value;
	public int trading;
}
