/// <summary>
/// Data row: award id, award grade string and one award string.
/// </summary>
public class XmlFamilyBossAward
{
	public int award_id;
	public string award_grade;
	public string award_1;
}
