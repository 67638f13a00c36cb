/// <summary>
/// Same shape as XmlEnchant: type, stone type and description, kept as its own class.
/// </summary>
public class XmlEnchantSkill
{
	public int type;
	public int stone_type;
	public string description;
}
