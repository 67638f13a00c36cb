/// <summary>
/// Data row: id, name, level, open point and tips, point sum, monster count and rewards string.
/// </summary>
public class XmlMausolenumDungeon
{
	public int mausoleum_id;
	public string name;
	public int lv;
	public int open_cpoint;
	public string open_tips;
	public int cpoint_sum;
	public int monster_num;
	public string rewards;
}
