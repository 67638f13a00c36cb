/// <summary>
/// Data row: id, category, float price, gem count, pid string, coefficient, text, picture and an
/// if_monthly string.
/// </summary>
public class XmlRecharge
{
	public int cid;
	public string category;
	public float price;
	public int gem;
	public string pid;
	public int coefficient;
	public string dec;
	public string pic_num;
	public string if_monthly;
}
