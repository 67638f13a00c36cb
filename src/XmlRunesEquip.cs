/// <summary>
/// Data row for a rune item: id, name, position, icon, suit id, quality, resource and item types,
/// sale price, stack size and description.
/// </summary>
public class XmlRunesEquip
{
	public int item_id;
	public string item_name;
	public int runes_position;
	public string item_icon;
	public int belong_suit;
	public string quality;
	public int quality_id;
	public int resources_type;
	public int item_type;
	public int sale_price;
	public int stack;
	public string description;
}
