/// <summary>
/// Data row: skill combination, name, effect round, and animation control and id pairs for a and d.
/// </summary>
public class XmlSkillAction
{
	public int skill_combination;
	public string name;
	public int effect_round;
	public int animation_control_a;
	public int animation_id_a;
	public int animation_control_d;
	public int animation_id_d;
}
