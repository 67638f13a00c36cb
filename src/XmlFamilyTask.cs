/// <summary>
/// Data row for a task with content, award and silver cost strings, a ratio, and an isNowTask flag.
/// </summary>
public class XmlFamilyTask
{
	public int task_id;
	public string task_content;
	public string award_content;
	public string cost_silver;
	public int ratio;
	public bool isNowTask;
}
