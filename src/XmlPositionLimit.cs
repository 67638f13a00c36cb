/// <summary>
/// Data row tying a position to a limit level and description.
/// </summary>
public class XmlPositionLimit
{
	public int position;
	public int limit_lv;
	public string desc;
}
