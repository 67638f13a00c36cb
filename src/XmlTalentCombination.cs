/// <summary>
/// Data row grouping talents: id, name, details and a talentId string.
/// </summary>
public class XmlTalentCombination
{
	public int id;
	public string name;
	public string details;
	public string talentId;
}
