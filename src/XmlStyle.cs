/// <summary>
/// Data row: id, image, with and height ints, and a font color string.
/// </summary>
public class XmlStyle
{
	public int id;
	public string img;
	public int with;
	public int height;
	public string fontcolor;
}
