/// <summary>
/// Data row pairing an id with a name.
/// </summary>
public class XmlNpcName
{
	public int id;
	public string name;
}
