/// <summary>
/// Data row: id, name, num and yhnum ints.
/// </summary>
public class XmlRunesAttribute
{
	public int id;
	public string name;
	public int num;
	public int yhnum;
}
