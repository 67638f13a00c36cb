/// <summary>
/// Data row: gold needed, a reward string and a description.
/// </summary>
public class XmlInvideNum
{
	public int need_gold;
	public string reward;
	public string description;
}
