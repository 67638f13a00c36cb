/// <summary>
/// Data row pairing an id with a level.
/// </summary>
public class XmlFamilyTechOpen
{
	public int id;
	public int level;
}
