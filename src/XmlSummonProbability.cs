/// <summary>
/// Data row: summon level, good probability, price, and rewards and scene strings.
/// </summary>
public class XmlSummonProbability
{
	public int summon_level;
	public int good_probability;
	public int price;
	public string rewards;
	public string summon_scene;
}
