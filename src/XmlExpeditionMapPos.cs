/// <summary>
/// Data row for one map point: mission id, name, images, x and y position, energy cost, mission
/// type, time limit, wall hp, fight count and last-point flag, plus formation, dialogue and monster
/// strings.
/// </summary>
public class XmlExpeditionMapPos
{
	public int id;
	public int mission_id;
	public string name;
	public string img;
	public string npcImg;
	public int xPos;
	public int yPos;
	public int cost_energy;
	public int mission_type;
	public int limit_time;
	public int wall_hp;
	public int fight_times;
	public int isLast;
	public string formation;
	public string place;
	public string formationGroupType;
	public string power_easy;
	public string desc;
	/// <summary>
	/// Rewards come in _1 and _2 pairs for first clear and each difficulty, all as raw strings.
	/// </summary>
	public string first_rewards_1;
	public string first_rewards_2;
	public string rewards_easy_1;
	public string rewards_easy_2;
	public string rewards_normal_1;
	public string rewards_normal_2;
	public string rewards_hard_1;
	public string rewards_hard_2;
	public int if_dialogue;
	public string dialogue;
	public string monster_id;
	public string open_mission_client;
}
