/// <summary>
/// Data row: index, image id string and num string.
/// </summary>
public class XmlSlotDesc
{
	public int index;
	public string imageid;
	public string num;
}
