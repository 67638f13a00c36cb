/// <summary>
/// Data row of strings: item id, item name and client cost.
/// </summary>
public class XmlStrengthenGlod
{
	public string item_id;
	public string item_name;
	public string cost_client;
}
