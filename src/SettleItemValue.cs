/*
 * One item in a settlement, under tags 1 to 20: ids, name, type codes, placement, quality, count
 * and owning hero, then the equipment stats, exp, enhance level, change time, extra properties and
 * an unbind time.
 */
using System;
using ProtoBuf;

[ProtoContract]//结算物品Value
public class SettleItemValue
{
    [ProtoMemberAttribute(1)]    
    //结算物品id
    public Int32 id;
    [ProtoMemberAttribute(2)]    
    //玩家id
    public Int32 user_id;
    [ProtoMemberAttribute(3)]    
    //物品id
    public Int32 item_id;
    [ProtoMemberAttribute(4)]    
    //物品名称
    public String item_name;
    /// <summary>
    /// item_type and resources_type use separate code lists; for example a piece of equipment has
    /// item_type 1 and resources_type 1, but a resources_type of 9 has no item_type equivalent.
    /// </summary>
    [ProtoMemberAttribute(5)]    
    //物品类型 1:装备,2:道具3：材料
    public Int32 item_type;
    [ProtoMemberAttribute(6)]    
    //类型  1.装备 8.斗魂；9.坐骑;10.翅膀;11.元神;12.技能书;13.饰品
    public Int32 resources_type;
    [ProtoMemberAttribute(7)]    
    //放置地 1.背包；2.出售列表；3.未知
    public Int32 place;
    [ProtoMemberAttribute(8)]    
    //品级 0.普通(无色)；1.品(绿)；2.精品(蓝)
    public Int32 quality_id;
    [ProtoMemberAttribute(9)]    
    //数量
    public Int32 num;
    [ProtoMemberAttribute(10)]    
    //英雄Id
    public Int32 hero_id;
    /// <summary>
    /// The five equip_ stat fields follow the same order as WashTempValue.type codes 1 to 5:
    /// physical attack, physical defence, magic attack, magic defence and HP.
    /// </summary>
    [ProtoMemberAttribute(11)]    
    //装备物攻
    public Int32 equip_phy_att;
    [ProtoMemberAttribute(12)]    
    //装备物防
    public Int32 equip_phy_def;
    [ProtoMemberAttribute(13)]    
    //装备法攻
    public Int32 equip_magic_att;
    [ProtoMemberAttribute(14)]    
    //法防
    public Int32 equip_magic_def;
    [ProtoMemberAttribute(15)]    
    //装备体力
    public Int32 equip_hp;
    [ProtoMemberAttribute(16)]    
    //经验
    public Int32 exp;
    [ProtoMemberAttribute(17)]    
    //强化等级
    public Int32 intensifyLv;
    [ProtoMemberAttribute(18)]    
    //修改时间
    public Int32 mtime;
    [ProtoMemberAttribute(19)]    
    //增加属性
    public BasepropertyValue[] property;
    [ProtoMemberAttribute(20)]    
    //解绑时效
    public Int32 cancel_bind_time;
}
