/// <summary>
/// Data row linking an activity id and name to two level fields, open_lv and lv_limit.
/// </summary>
public class XmlActivityOpen
{
	public int activity_id;
	public string activity_name;
	public int open_lv;
	public int lv_limit;
}
