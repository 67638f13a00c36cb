/// <summary>
/// Data row for a chapter: id, name, area level, talk text and picture number.
/// </summary>
public class XmlExpeditionChapter
{
	public int id;
	public string name;
	public int area_lv;
	public string talk;
	public int chapter_pic;
}
