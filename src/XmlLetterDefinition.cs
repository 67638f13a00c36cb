/// <summary>
/// Data row: id, name and content text.
/// </summary>
public class XmlLetterDefinition
{
	public int id;
	public string name;
	public string content;
}
