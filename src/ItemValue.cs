/*
 * Protobuf record of one inventory item: identity, placement, quality, stats, enhancement level,
 * properties and wash results, plus two untagged local flags. copy overwrites this instance from
 * another one. Clear zeroes a subset of fields so the object can be reused.
 */
using ProtoBuf;

[ProtoContract]
public class ItemValue
{

    [ProtoMember(1)]
    public int tid;
    [ProtoMember(2)]
    public int user_id;
    [ProtoMember(3)]
    public int item_id;
    [ProtoMember(4)]
    public string item_name;
    [ProtoMember(5)]
    public int item_type;
    [ProtoMember(6)]
    public int resources_type;
    [ProtoMember(7)]
    public int place;
    [ProtoMember(8)]
    public int quality_id;
    [ProtoMember(9)]
    public int num;
    [ProtoMember(10)]
    public int hero_id;
    [ProtoMember(11)]
    public int equip_phy_att;
    [ProtoMember(12)]
    public int equip_phy_def;
    [ProtoMember(13)]
    public int equip_magic_att;
    [ProtoMember(14)]
    public int equip_magic_def;
    [ProtoMember(15)]
    public int equip_hp;
    [ProtoMember(16)]
    public int exp;
    [ProtoMember(17)]
    public int intensifyLv;
    [ProtoMember(18)]
    public int mtime;
    /// <summary>
    /// Arrays here, in copy, are shared by reference rather than duplicated.
    /// </summary>
    [ProtoMember(19)]
    public BasepropertyValue[] property;

	[ProtoMember(20)]
	public int cancel_bind_time;

	[ProtoMember(21)]
	public WashTempValue[] wash_add;

	[ProtoMember(22)]
	public WashTempValue[] wash_finall;

    //-----本地参数
    public bool isSelect = false;//表示是否被选中
	/// <summary>
	/// Untagged like isSelect, so both flags are never sent or received.
	/// </summary>
	public bool isTemp = false; 

    // 拷贝对象
    public void copy(ItemValue from)
    {
        // Copies every field, tagged and local. Afterwards both objects refer to the same
        // property, wash_add and wash_finall arrays.
        this.tid = from.tid;
        this.user_id = from.user_id;
        this.item_id = from.item_id;
        this.item_name = from.item_name;
        this.item_type = from.item_type;
        this.resources_type = from.resources_type;
        this.place = from.place;
        this.quality_id = from.quality_id;
        this.num = from.num;
        this.hero_id = from.hero_id;
        this.equip_phy_att = from.equip_phy_att;
        this.equip_phy_def = from.equip_phy_def;
        this.equip_magic_att = from.equip_magic_att;
        this.equip_magic_def = from.equip_magic_def;
        this.equip_hp = from.equip_hp;
        this.exp = from.exp;
        this.intensifyLv = from.intensifyLv;
        this.mtime = from.mtime;
        this.property = from.property;
		this.cancel_bind_time = from.cancel_bind_time;
		this.wash_add = from.wash_add;
		this.wash_finall = from.wash_finall;

        // Local flags are copied too, so the target also takes over the selection state.
        this.isSelect = from.isSelect;
		this.isTemp = from.isTemp;
    }

    /// <summary>
    /// Resets count, placement, ids, quality, type, enhancement level, unbind time and the two
    /// flags. tid, item_name, hero_id, equipment stats, exp, mtime and the arrays keep their
    /// values.
    /// </summary>
    public void Clear()
    {
        num = 0;
        place = 0;
        user_id = 0;
        item_id = 0;
        quality_id = 0;
        item_type = 0;
        intensifyLv = 0;
		cancel_bind_time = 0;
		isSelect = false;
		isTemp = false;
    }
}
