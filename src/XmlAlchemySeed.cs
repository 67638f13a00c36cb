/// <summary>
/// Data row with level, make time and quality ints, plus output, price and num kept as unparsed
/// strings.
/// </summary>
public class XmlAlchemySeed
{
	public int id;
	public string name;
	public int icon;
	public int resources_type;
	public int level;
	public int make_time;
	public string output;
	public string price;
	public string num;
	public int quality;
}
