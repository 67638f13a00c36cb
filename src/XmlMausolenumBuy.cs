/// <summary>
/// Data row: a chance count with buy and resurrection prices.
/// </summary>
public class XmlMausolenumBuy
{
	public int chance;
	public int buy_price;
	public int resurrection_price;
}
