/// <summary>
/// Data row: effect id, icon, name and explanation text.
/// </summary>
public class XmlCityBuff
{
	public int effect_id;
	public string icon;
	public string effect_name;
	public string effect_explain;
}
