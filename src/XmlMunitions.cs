/// <summary>
/// Data row: id, name, number, munitions type, give id and num.
/// </summary>
public class XmlMunitions
{
	public int id;
	public string name;
	public int number;
	public int munitions_type;
	public int give_id;
	public int num;
}
