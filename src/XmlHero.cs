/// <summary>
/// Data row for a hero with portrait and model ids, arms, quality, base stats, skill and group ids,
/// and summon, star-up and display settings. Static helpers map an arms id, as text or as a number,
/// to the text XmlModel.GetLanguage returns for a fixed key.
/// </summary>
public class XmlHero
{
	public int id;
	public string name;
	public string head_photo_id;
	public string body_photo_id;
	public string model_id;
	public string arms;
	public int arms_id;
	public int att_typeid;
	public int sex;
	public int star;
	public string quality;
	public int quality_id;
	public int commander;
	public int strength;
	public int intelligence;
	public int hit;
	public int crit;
	public int miss;
	public int counterattack;
	public string details;
	public int stunt;
	public int group_1_id;
	public int group_2_id;
	public int init_skill_id;
	public int pos;
	public int is_on;
	public string cost_crystal;
	public int summom_lv;
	public int show_lv;
	public int if_show;
	public int star_max;
	public string starup_cost;
	public int display_order;
	public string details_client;
	/// <summary>
	/// Seven grade labels in order, index 0 empty and 1 to 6 from D to SS; any index outside 0 to 6
	/// throws.
	/// </summary>
	public static string[] QUALITY
	= new string[] {
		string.Empty,	"D",	"C",	"B",	"A",	"S",	"SS"
	};
	/// <summary>
	/// An empty string is treated as id 90; otherwise the text must parse as an int or int.Parse
	/// throws, and a null id also reaches int.Parse and throws.
	/// </summary>
	public static string Arms(string id)
	{
		if (id == string.Empty) {
			return Arms(90);
		} else {
			return Arms(int.Parse(id));
		}
	}
	
	/// <summary>
	/// Subtracts 90 so ids 90 to 95 select six keys; 92 gives type 2 and the tavern_qi text. Any
	/// other id matches no case and returns string.Empty.
	/// </summary>
	public static string Arms(int id)
	{
		int type = id - 90;
		string str = string.Empty;
		switch (type) {
		case 0:
			str = XmlModel.GetLanguage("generalsHeroPopu_null");
			break;
		case 1:
			str = XmlModel.GetLanguage("tavern_bu");
			break;
		case 2:
			str = XmlModel.GetLanguage("tavern_qi");
			break;
		case 3:
			str = XmlModel.GetLanguage("tavern_gong");
			break;
		case 4:
			str = XmlModel.GetLanguage("tavern_fa");
			break;
		case 5:
			str = XmlModel.GetLanguage("tavern_fu");
			break;
		}
		return str;
	}
}
