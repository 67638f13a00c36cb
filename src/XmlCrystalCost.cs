/// <summary>
/// Data row of named costs: a string type1, an int type2, three cost ints and a harvest value.
/// </summary>
public class XmlCrystalCost
{
	public string name;
	public string type1;
	public int cost1;
	public int type2;
	public int cost2;
	public int harvest;
	public int cost3;
}
