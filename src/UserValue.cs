/*
 * Client-side player record. SetData fills its fields from a PlayerValue received elsewhere, and
 * isGuide derives from step_point and is_newer whether the newbie guide still applies. Call
 * SetData before reading isGuide, or it reflects default zeros: step_point 0 and is_newer 0 give
 * true.
 */
using System.Xml.Serialization;

public class UserValue
{
    public int id;//角色ID
    public string accountId;//账号ID
    public string nickname;//昵称
    public int level;//等级
    public int hero_id;//主角ID
    public int sex;//性别，1是男生，0是女生
    public int exp;//经验
    public int max_exp;//当前等级的最大经验
    public int is_newer;//新手引导分享字段，0是默认值
    public int step_point;//新手引导 
    public int family_id;//家族id
    public string family_name;//家族名称
    public int family_place;//家族职位
    public string huid;//huid
    public int gold;//金币
    public int silver;//银币
    public int vip_lv;//vip等级
    public int vip_point;//vip经验
    public int battle_num;//斩将次数
    public int orders;//军令值
    public int orders_max;//军令值上限
    public int army_num;//军令
    public int forage;//粮草
    public FirstPlayModelValue first_pay_flag;//记录第一次充值状态
    public int haspay;//是否充值
    public int avatarID;//头像ID
    public int prestige;//声望
    public int place_id;//阵营id
    public int region_id;//区域id
    public int map_id;//地图id
    public int bag_num;//主角背包格子数量
    public EquipBuffValue[] equip_buff;//主角装备战力
    public int migrate;//是否允许视点膜拜 0:不允许,1:允许
    public int fchange;//家族是否非法改名,0-正常 1-非法
    public EquipBuffValue[] warcity_buff;//战乱城装备替换加成
    public int ser_day;//开服天数
    public int mcard;//月历效果剩余天数
    public int mday;//领取月卡 0:否 1；是
    public int headchange;//编辑头像状态，0: 未修改，1：未改过名字，不能使用；2：已修改过名字，可以使用
    /// <summary>
    /// True only while step_point is below 22 and is_newer is still 0. For example, step_point 21
    /// with is_newer 0 gives true, while step_point 22, or is_newer 1, gives false.
    /// </summary>
    public bool isGuide
    {
        get
        {
            return step_point<22&&is_newer==0;
        }
    }
    /// <summary>
    /// Overwrites this instance's fields with the values held by data. The equip_buff and
    /// warcity_buff arrays are assigned by reference, so later changes to their elements through
    /// data also show here. A null data throws NullReferenceException on the first read.
    /// </summary>
    public void SetData(PlayerValue data)
    {
        this.id = data.id;
        this.accountId = data.accountId;
        this.nickname = data.nickname;
        this.level = data.level;
        this.hero_id = data.hero_id;
        this.sex = data.sex;
        this.exp = data.exp;
        this.max_exp = data.max_exp;
        this.is_newer = data.is_newer;
        this.step_point = data.step_point;
        this.family_id = data.family_id;
        this.family_name = data.family_name;
        this.family_place = data.family_place;
        this.huid = data.huid;
        this.gold = data.gold;
        this.silver = data.silver;
        this.vip_lv = data.vip_lv;
        this.vip_point = data.vip_point;
        this.orders = data.orders;
        this.orders_max = data.orders_max;
        this.army_num = data.army_num;
        this.forage = data.forage;
        this.first_pay_flag = data.first_pay_flag;
        this.haspay = data.haspay;
        this.avatarID = data.avatarID;
        this.prestige = data.prestige;
        this.place_id = data.place_id;
        this.region_id = data.region_id;
        this.map_id = data.map_id;
        this.bag_num = data.bag_num;
        this.equip_buff = data.equip_buff;
        this.migrate = data.migrate;
        this.fchange = data.fchange;
        this.warcity_buff = data.warcity_buff;
        this.ser_day = data.ser_day;
        this.mcard = data.mcard;
        this.mday = data.mday;
        this.headchange = data.headchange;
    }
}
