/// <summary>
/// Data row for an item: id, name, icon number and resources type.
/// </summary>
public class XmlAlchemyMaterial
{
	public int item_id;
	public string item_name;
	public int item_icon;
	public int resources_type;
}
