/// <summary>
/// Data row: key, id, open state, name and type.
/// </summary>
public class XmlSetConfig
{
	public string key;
	public int id;
	public int open_state;
	public string name;
	public int type;
}
