/// <summary>
/// Data row for a task: id, open day, page, title, content, ratio, reward string and jump.
/// </summary>
public class XmlSevenTasks
{
	public int id;
	public int open_day;
	public int task_page;
	public string task_title;
	public string content;
	public int ratio;
	public string reward;
	public int jump;
}
