/// <summary>
/// Data row: prestige id, id, name, effect type and value, prestige required and salary.
/// </summary>
public class XmlOffice
{
	public int prestige_id;
	public int id;
	public string name;
	public string effect_type;
	public int value;
	public int prestige_required;
	public int salary;
}
