/*
 * Full record of one battle: both players, both armies as ArmyInfoValue arrays, and the
 * FightingCourseValue steps that make up the fight.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleInfoValue
{
    [ProtoMemberAttribute(1)]    
    //战斗中攻击方信息
    public BattleUserInfoValue akObj;
    [ProtoMemberAttribute(2)]    
    //战斗中防御方信息
    public BattleUserInfoValue dfObj;
    [ProtoMemberAttribute(3)]    
    //战斗中攻击方武将信息
    public ArmyInfoValue[] akArmy;
    [ProtoMemberAttribute(4)]    
    //战斗中防御方武将信息
    public ArmyInfoValue[] dfArmy;
    /// <summary>
    /// result holds the action steps, and each step carries its own round number.
    /// </summary>
    [ProtoMemberAttribute(5)]    
    public FightingCourseValue[] result;
    [ProtoMemberAttribute(6)]    
    //战斗结果1：胜利，2失败
    public Int32 btResult;
    [ProtoMemberAttribute(7)]    
    //战斗回合数
    public Int32 rounds;
    [ProtoMemberAttribute(8)]    
    //战报索引
    public String battleKey;
}
