/// <summary>
/// Data row of strings: id, name, title, tip and image.
/// </summary>
public class XmlLangue
{
	public string id;
	public string name;
	public string title;
	public string tip;
	public string img;
}
