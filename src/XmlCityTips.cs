/// <summary>
/// Data row placing a tip: key, resource, x and y offsets, button, tip level and text.
/// </summary>
public class XmlCityTips
{
	public string key;
	public string resource;
	public int offsetX;
	public int offsetY;
	public int button;
	public int tips_lv;
	public string tips;
}
