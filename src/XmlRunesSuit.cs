/// <summary>
/// Data row for a suit bonus: id, name, combination, text, attribute type, operation and value.
/// </summary>
public class XmlRunesSuit
{
	public int suit_id;
	public string suit_name;
	public int combination;
	public string suit_describe;
	public int attribute_type;
	public string operation;
	public int value;
}
