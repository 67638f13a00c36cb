/// <summary>
/// Data row pairing a num with a cost.
/// </summary>
public class XmlOrder
{
	public int num;
	public int cost;
}
