/*
 * One action step of a battle replay: who acted on whom, by server and player id, in which round,
 * with which hero, skill and talent, and whether the skill or talent spawned a sub-round. Its two
 * FightKillValue arrays give the effects on the acting side and on the target side. Clone makes a
 * deep copy, so the copy's arrays and their entries can be changed without touching the original.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class FightingCourseValue
{
    [ProtoMemberAttribute(1)]    
    //操作发起者服务器Id
    public String operServerid;
    [ProtoMemberAttribute(2)]    
    //操作发起者玩家Id
    public String operId;
    [ProtoMemberAttribute(3)]    
    //操作对象服务器Id
    public String targetServerid;
    [ProtoMemberAttribute(4)]    
    //操作对象玩家Id
    public String targetId;
    [ProtoMemberAttribute(5)]    
    //该操作回合数
    public Int32 round;
    [ProtoMemberAttribute(6)]    
    //该操作发起者武将表Id
    public Int32 operTidAct;
    [ProtoMemberAttribute(7)]    
    //操作者技能Id
    public Int32 operSkillId;
    [ProtoMemberAttribute(8)]    
    //操作者天赋Id
    public Int32 operTalentId;
    [ProtoMemberAttribute(9)]    
    //操作者技能是否产生小回合
    public Int32 operSkillLittle;
    [ProtoMemberAttribute(10)]    
    //操作者天赋是否产生小回合
    public Int32 operTalentLittle;
    [ProtoMemberAttribute(11)]    
    //致死攻击（0：否，1：是）
    public Int32 action;
    [ProtoMemberAttribute(12)]    
    //操作发起者表现Value//包含该操作死亡武将，血量，buff等
    public FightKillValue[] operKillerUpdate;
    [ProtoMemberAttribute(13)]    
    //操作对象表现Value//包含该操作死亡武将，血量，buff等
    public FightKillValue[] targetKillerUpdate;
    /// <summary>
    /// Scalars and strings are copied as they are, and each effect array is rebuilt with a new
    /// Clone of every element; for example, a source with 3 target updates gives a new 3-element
    /// array holding 3 new FightKillValue objects.
    /// </summary>
    public FightingCourseValue Clone()
    {
        FightingCourseValue clone = new FightingCourseValue();
        clone.operServerid = this.operServerid;
        clone.operId = this.operId;
        clone.targetServerid = this.targetServerid;
        clone.targetId = this.targetId;
        clone.round = this.round;
        clone.operTidAct = this.operTidAct;
        clone.operSkillId = this.operSkillId;
        clone.operTalentId = this.operTalentId;
        clone.operSkillLittle = this.operSkillLittle;
        clone.operTalentLittle = this.operTalentLittle;
        clone.action = this.action;

        // Protobuf leaves an empty repeated field as null, so a step without updates
        // keeps a null operKillerUpdate in the clone.
        clone.operKillerUpdate = this.operKillerUpdate == null ? null : new FightKillValue[this.operKillerUpdate.Length];
        // The null test in the loop condition makes the loop run zero times when the source array
        // was null.
        for (int i = 0; clone.operKillerUpdate != null && i < clone.operKillerUpdate.Length; i++)
        {
            // Clone is called on every entry, so each element of the source array must be
            // non-null.
            clone.operKillerUpdate[i] = this.operKillerUpdate[i].Clone();
        }

        // The same null handling applies to targetKillerUpdate.
        clone.targetKillerUpdate = this.targetKillerUpdate == null ? null : new FightKillValue[this.targetKillerUpdate.Length];
        for (int i = 0; clone.targetKillerUpdate != null && i < clone.targetKillerUpdate.Length; i++)
        {
            clone.targetKillerUpdate[i] = this.targetKillerUpdate[i].Clone();
        }

        return clone;
    }
}
