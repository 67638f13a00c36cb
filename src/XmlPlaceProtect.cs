/// <summary>
/// Data row: protect id, protect time and a gold cost string.
/// </summary>
public class XmlPlaceProtect
{
	public int protect_id;
	public int protect_time;
	public string cost_gold;
}
