/// <summary>
/// Data row: title level, points, title text and color.
/// </summary>
public class XmlRegionTitle
{
	public int title_lv;
	public int point;
	public string title;
	public string title_color;
}
