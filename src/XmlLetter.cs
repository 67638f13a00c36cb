/// <summary>
/// Data row for a letter: id, name, type and repeat type, title, content, max and a hasReward int.
/// </summary>
public class XmlLetter
{
	public int id;
	public string name;
	public int letter_type;
	public int repeat_type;
	public string title;
	public string content;
	public int max;
	public int hasReward;
}
