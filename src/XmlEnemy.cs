/// <summary>
/// Data row for an enemy hero: id, level, quality, job and name, then combat stats for crit, dodge,
/// hit, counterattack, attack and defense, max hp, talent and skill strings, damage and defense
/// totals, a fighting value, model and icon ids, attack type and sex.
/// </summary>
public class XmlEnemy
{
	public int hero_id;
	public int hero_lv;
	public int hero_quality;
	public int job_number;
	public string enemy_name;
	/// <summary>
	/// Each combat stat comes as a _basis and _rate pair of ints.
	/// </summary>
	public int crit_basis;
	public int crit_rate;
	public int crit_coefficient;
	public int dodge_basis;
	public int dodge_rate;
	public int hit_basis;
	public int hit_rate;
	public int counterattack_basis;
	public int counterattack_rate;
	public int hpmax;
	public int physicalattact_basis;
	public int physicalattact_rate;
	public int magicattact_basis;
	public int magicattact_rate;
	public int physicaldefend_basis;
	public int physicaldefend_rate;
	public int magicdefend_basis;
	public int magicdefend_rate;
	public string talentvo;
	public string skillldvo;
	public int dmg_sum;
	public int def_sum;
	public int fighting;
	public string model_id;
	public string monster_icon;
	public int att_typeid;
	public int sex;
}
