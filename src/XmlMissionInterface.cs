/// <summary>
/// Data row: interface number, name, module name, open point string and page.
/// </summary>
public class XmlMissionInterface
{
	public int interface_number;
	public string name;
	public string modules_name;
	public string open_point;
	public int page;
}
