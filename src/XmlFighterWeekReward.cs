/// <summary>
/// Data row: id, condition string and reward string.
/// </summary>
public class XmlFighterWeekReward
{
	public int id;
	public string condition;
	public string reward;
}
