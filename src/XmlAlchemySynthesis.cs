/// <summary>
/// Data row for an item: id, name and icon, an unparsed consumption string, three doubling values
/// and a quality.
/// </summary>
public class XmlAlchemySynthesis
{
	public int item_id;
	public string item_name;
	public int item_icon;
	public int resources_type;
	public string synthetic_consumption;
	public int normal_double;
	public int top_double;
	public int super_double;
	public int quality;
}
