/*
 * Full city-battle report: the winner, attacker and defender families, two arrays of duel records,
 * a morale bonus, and each side's players split into main-city and food-city lists.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityReportInfoListValue
{
    /// <summary>
    /// WinList is a single family record, not an array, and is sent alongside AkList and DfList
    /// rather than as a side code.
    /// </summary>
    [ProtoMemberAttribute(1)]    
    //胜方
    public BattleCityFamilyInfoBaseValue WinList;
    [ProtoMemberAttribute(2)]    
    //攻方
    public BattleCityFamilyInfoBaseValue AkList;
    [ProtoMemberAttribute(3)]    
    //防方
    public BattleCityFamilyInfoBaseValue DfList;
    [ProtoMemberAttribute(4)]    
    //攻防详细列表
    public BattleCityReportInfoBaseValue[] FirstList;
    [ProtoMemberAttribute(5)]    
    //攻防详细列表
    public BattleCityReportInfoBaseValue[] TwoList;
    [ProtoMemberAttribute(6)]    
    //精神加成
    public Int32 AttAdd;
    [ProtoMemberAttribute(7)]    
    //攻方主城列表信息
    public BattleCityApplyInfoBaseValue[] AkMainList;
    [ProtoMemberAttribute(8)]    
    //攻方食城列表信息
    public BattleCityApplyInfoBaseValue[] AkFoodList;
    [ProtoMemberAttribute(9)]    
    //防方主城列表信息
    public BattleCityApplyInfoBaseValue[] DfMainList;
    [ProtoMemberAttribute(10)]    
    //防方食城列表信息
    public BattleCityApplyInfoBaseValue[] DfFoodList;
}
