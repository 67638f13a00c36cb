/// <summary>
/// Data row: attribute name, id and name.
/// </summary>
public class XmlRunesAttributeInfo
{
	public string attributeName;
	public int id;
	public string name;
}
