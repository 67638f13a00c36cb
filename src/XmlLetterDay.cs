/// <summary>
/// Data row pairing an int key with a name.
/// </summary>
public class XmlLetterDay
{
	public int key;
	public string name;
}
