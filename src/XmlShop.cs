/// <summary>
/// Data row: id, name, number, first weight, three discount ints, shop type and cost.
/// </summary>
public class XmlShop
{
	public int id;
	public string name;
	public int number;
	public int first_weight;
	public int discount50;
	public int discount20;
	public int nodiscount;
	public string shop_type;
	public int cost;
}
