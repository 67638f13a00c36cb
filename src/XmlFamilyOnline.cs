/// <summary>
/// Data row pairing an online id string with its explanation.
/// </summary>
public class XmlFamilyOnline
{
	public string online_id;
	public string online_explain;
}
