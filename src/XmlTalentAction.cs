/// <summary>
/// Data row: id, name, details, effect round, and two animation control and id pairs.
/// </summary>
public class XmlTalentAction
{
	public int id;
	public string name;
	public string details;
	public int effect_round;
	public int animation_control;
	public int animation_id;
	public int animation_control_d;
	public int animation_id_d;
}
