/*
 * A hero's skill as id, level and cooldown in rounds, carried in ArmyInfoValue.skillIdInfoVO.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class SkillIdInfoValue
{
    [ProtoMemberAttribute(1)]    
    //技能id
    public Int32 skill_id;
    [ProtoMemberAttribute(2)]    
    //技能等级
    public Int32 skill_lv;
    [ProtoMemberAttribute(3)]    
    //技能冷却回合
    public Int32 skill_round;
}
