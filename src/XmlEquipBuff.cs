/// <summary>
/// Data row: buff id, icon, name and explanation.
/// </summary>
public class XmlEquipBuff
{
	public int buff_id;
	public string icon;
	public string buff_name;
	public string explain;
}
