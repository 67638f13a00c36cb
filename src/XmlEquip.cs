/*
 * Data row for an equipment item: identity, quality, placement, level and career limits, base
 * stats with upward growth values, secondary stats, price, stack size and text. The careers
 * property splits the career string on '|' each time it is read.
 */
using System;

public class XmlEquip
{
	public int item_id;
	public string item_name;
	public string item_icon;
	public int next_item;
	public int quantity;
	public int enchant;
	public string quality;
	public int quality_id;
	public int resources_type;
	public int item_type;
	public int place;
	public int limit_lv;
	public string career;
	public string general_quality;
	public int general_quality_id;
	public int launch_round;
	public int equip_phy_att;
	public int phy_att_upwards;
	public int equip_phy_def;
	public int phy_def_upwards;
	public int equip_magic_att;
	public int magic_att_upwards;
	public int equip_magic_def;
	public int magic_def_upwards;
	public int equip_hp;
	public int equip_hp_upwards;
	public int equip_miss;
	public int equip_hit;
	public int equip_crit;
	public int equip_cat;
	public int random_number;
	public int basis_property;
	public int minor_upwards;
	public int minor_floating_down;
	public int sale_price;
	public int stack;
	public string description;
	public string contains_content;
	public int aging;
	public string effect_type;
	public int att_type;
	public int star_num;
	public string face_name;

	/// <summary>
	/// Builds a new array on every access; career "1|3" gives ["1","3"], an empty career gives one
	/// empty entry, and a null career throws.
	/// </summary>
	public string[] careers {
		get {
			return career.Split('|');
		}
	}
}
