/// <summary>
/// Data row of strings for a buff id, name, details and animation ids, with an int animation_if
/// flag.
/// </summary>
public class XmlBuff
{
	public string id;
	public string name;
	public string animation_id;
	public string details;
	public string animation_id_icon;
	public string animation_id_effect;
	public int animation_if;
}
