/// <summary>
/// Data row: stunt id, source id, stunt text and name.
/// </summary>
public class XmlSpeciality
{
	public int stunt_id;
	public int source_id;
	public string stunt;
	public string stunt_name;
}
