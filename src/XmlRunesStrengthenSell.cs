/// <summary>
/// Data row for a rune level: a strengthen value, then six upgrade_ and sell_ string pairs numbered
/// 1 to 6, each kept unparsed.
/// </summary>
public class XmlRunesStrengthenSell
{
	public int runes_lv;
	public int strengthen;
	public string upgrade_1;
	public string sell_1;
	public string upgrade_2;
	public string sell_2;
	public string upgrade_3;
	public string sell_3;
	public string upgrade_4;
	public string sell_4;
	public string upgrade_5;
	public string sell_5;
	public string upgrade_6;
	public string sell_6;
}
