/// <summary>
/// Per-level data row with coins, time and prosperity values, mercenary and soldier counts, and a
/// float conscript value.
/// </summary>
public class XmlArena
{
	public int level;
	public int coins_required;
	public int time_required;
	public int prosperity_value;
	public int mercenaries;
	public int soldier;
	public float conscript;
}
