/// <summary>
/// Data row: quality before and after as name and id, a needed resource string and a level.
/// </summary>
public class XmlProgressive
{
	public int id;
	public string quality;
	public int quality_id;
	public string after_quality;
	public int after_quality_id;
	public string need_resource;
	public int need_lv;
}
