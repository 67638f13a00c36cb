/// <summary>
/// Data row for a talent: ids, name, condition strings, details, effect type with operation and
/// value, animation control and id, and a client control flag.
/// </summary>
public class XmlTalent
{
	public int id;
	public int source_id;
	public string name;
	public string condition;
	public string condition_id;
	public string details;
	public int effect_type;
	public string operation;
	public int value;
	public int animation_control;
	public int animation_id;
	public int conctrl_if_client;
}
