/*
 * One hero's progress after a map fight: level, current and gained exp, skill level, and current
 * and added skill exp.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class MapHeroValue
{
    [ProtoMemberAttribute(1)]    
    //武将ID
    public Int32 hero_id;
    [ProtoMemberAttribute(2)]    
    //武将当前等级
    public Int32 cur_level;
    [ProtoMemberAttribute(3)]    
    //当前经验
    public Int32 cur_exp;
    /// <summary>
    /// The gains get_exp and add_skill_exp are sent as separate fields and are not added into
    /// cur_exp or skill_exp by this code.
    /// </summary>
    [ProtoMemberAttribute(4)]    
    //获取经验
    public Int32 get_exp;
    [ProtoMemberAttribute(5)]    
    //技能等级
    public Int32 skill_lv;
    [ProtoMemberAttribute(6)]    
    //已经有的经验
    public Int32 skill_exp;
    [ProtoMemberAttribute(7)]    
    //增加的经验
    public Int32 add_skill_exp;
}
