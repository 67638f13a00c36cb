/// <summary>
/// Data row for a construction level: key, id, level, upgrade limit, effect type with operation and
/// value, and a cost string.
/// </summary>
public class XmlConstruction
{
	public string key;
	public int id;
	public string name;
	public int level;
	public string upgrade_limit;
	public string description;
	public int effect_type;
	public string operation;
	public int value;
	public string cost;
}
