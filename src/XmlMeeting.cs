/// <summary>
/// Per-level data row with only coins, time and prosperity values.
/// </summary>
public class XmlMeeting
{
	public int level;
	public int coins_required;
	public int time_required;
	public int prosperity_value;
}
