/*
 * Protobuf-net message holding the player's state, with tags 1 through 38 in declaration order.
 * Most members are ints. first_pay_flag nests a FirstPlayModelValue, and equip_buff and
 * warcity_buff both carry EquipBuffValue arrays. EnterValue delivers this message alongside an
 * ActionResult, and changing any tag number breaks decoding of data written under the old one.
 */
using ProtoBuf;
[ProtoContract]
public class PlayerValue
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public string accountId;
    [ProtoMember(3)]
    public string nickname;
    [ProtoMember(4)]
    public int level;
    [ProtoMember(5)]
    public int hero_id;//头像
    [ProtoMember(6)]
    public int sex;
    [ProtoMember(7)]
    public int exp;
    [ProtoMember(8)]
    public int max_exp;
    [ProtoMember(9)]
    public int is_newer;
    [ProtoMember(10)]
    public int family_id;
    [ProtoMember(11)]
    public string family_name;
    [ProtoMember(12)]
    public int family_place;
    [ProtoMember(13)]
    public int gold;
    /// <summary>
    /// This nested message carries two integers, model and flag, at its own tags 1 and 2.
    /// </summary>
    [ProtoMember(14)]
    public FirstPlayModelValue first_pay_flag;
    [ProtoMember(15)]
    public int orders; // 军令
    [ProtoMember(16)]
    public int orders_max;// 军令限制
    [ProtoMember(17)]
    public int silver;
    [ProtoMember(18)]
    public int army_num;//当前军队人数
    [ProtoMember(19)]
    public int forage;
    [ProtoMember(20)]
    public int step_point;//玩家当前进度 步调
    [ProtoMember(21)]
    public int vip_lv;
    [ProtoMember(22)]
    public int vip_point;
    [ProtoMember(23)]
    public int haspay;
    [ProtoMember(24)]
    public int avatarID;
    [ProtoMember(25)]
    public int prestige;//威望
    [ProtoMember(26)]
    public int place_id;
    [ProtoMember(27)]
    public int region_id;
    [ProtoMember(28)]
    public int map_id;
    [ProtoMember(29)]
    public int bag_num;
    /// <summary>
    /// This array shares its EquipBuffValue element type with warcity_buff at tag 33, so only their
    /// tag numbers tell the two apart on the wire.
    /// </summary>
    [ProtoMember(30)]
    public EquipBuffValue[] equip_buff;
    [ProtoMember(31)]
    public int migrate; // 是否处于迁城状态,1正常 0不正常
    [ProtoMember(32)]
    public int fchange;//是否处于改名状态, 1正常 0不正常
    [ProtoMember(33)]
    public EquipBuffValue[] warcity_buff; // 战场城池的城buff;

    [ProtoMember(34)]
    public int ser_day;//服开了多少天
    [ProtoMember(35)]
    public string huid;
    [ProtoMember(36)]
    public int mcard;//月卡1可以领取 0已领取
    [ProtoMember(37)]
    public int mday;//月卡领取的时候的天数

	[ProtoMember(38)]
	public int headchange; //强制改名标记 0=不提示 1=强制改名
}
