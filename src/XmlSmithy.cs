/// <summary>
/// Per-level data row with costs, a float strengthen crit and a strengthen time.
/// </summary>
public class XmlSmithy
{
	public int level;
	public int coins_required;
	public int time_required;
	public int prosperity_value;
	public float strengthen_crit;
	public int strengthen_time;
}
