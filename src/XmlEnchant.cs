/// <summary>
/// Data row: enchant type, stone type and description.
/// </summary>
public class XmlEnchant
{
	public int type;
	public int stone_type;
	public string description;
}
