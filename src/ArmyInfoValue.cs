/*
 * Describes one hero unit in a battle, and BattleInfoValue holds an array of these for each side.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class ArmyInfoValue
{
    [ProtoMemberAttribute(1)]    
    //战斗ID
    public Int32 tid;
    [ProtoMemberAttribute(2)]    
    //英雄ID
    public Int32 heroId;
    [ProtoMemberAttribute(3)]    
    //英雄等阶
    public Int32 hero_lv;
    [ProtoMemberAttribute(4)]    
    //英雄品阶
    public Int32 hero_quality;
    /// <summary>
    /// For example, pos 2 is the front row and pos 5 is the back row.
    /// </summary>
    [ProtoMemberAttribute(5)]    
    //所在站位,1,2,3前排，4,5,6后排
    public Int32 pos;
    [ProtoMemberAttribute(6)]    
    //当前血量
    public Int32 hpCur;
    [ProtoMemberAttribute(7)]    
    //最大血量
    public Int32 hpMax;
    [ProtoMemberAttribute(8)]    
    //技能信息
    public SkillIdInfoValue skillIdInfoVO;
    /// <summary>
    /// talentId is a repeated field, so a hero may list several talents or none.
    /// </summary>
    [ProtoMemberAttribute(9)]    
    //天赋ID
    public Int32[] talentId;
}
