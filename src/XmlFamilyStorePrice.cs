/// <summary>
/// Data row: item id, sale price, alliance limit and personal limit.
/// </summary>
public class XmlFamilyStorePrice
{
	public int item_id;
	public int sale_price;
	public int alliance_limit;
	public int personal_limit;
}
