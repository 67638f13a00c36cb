/// <summary>
/// Per-level data row with coins, time and prosperity, plus two strings listing builds to open.
/// </summary>
public class XmlCastle
{
	public int level;
	public int coins_required;
	public int time_required;
	public int prosperity_value;
	public string open_build;
	public string client_open_build;
}
