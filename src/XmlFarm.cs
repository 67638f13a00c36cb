/// <summary>
/// Per-level data row with costs, hourly grain, a float per-second grain rate and a grain cap.
/// </summary>
public class XmlFarm
{
	public int level;
	public int coins_required;
	public int time_required;
	public int prosperity_value;
	public int grain_hour;
	public float grain_second;
	public int maxgrain;
}
