/// <summary>
/// Plain data row of public fields: id, name, buy type, cost and get amounts kept as strings, a
/// limit, an open level and flags.
/// </summary>
public class XMLBuyMoney
{
	public int id;
	public string name;
	public int buy_type;
	public string cost;
	public int limit_num;
	public string get_num;
	public int open_lv;
	public int if_open;
	public string pic_num;
}
