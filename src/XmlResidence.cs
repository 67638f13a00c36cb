/// <summary>
/// Per-level data row with costs, hourly gold, a float per-second gold rate and a gold cap.
/// </summary>
public class XmlResidence
{
	public int level;
	public int coins_required;
	public int time_required;
	public int prosperity_value;
	public int gold_output_hour;
	public float gold_output_seconds;
	public int maxgold;
}
