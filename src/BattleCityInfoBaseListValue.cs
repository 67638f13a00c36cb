/*
 * City-battle overview: each city's camp flag, the occupier's details as a BattleCityOneValue, the
 * family's city status and an end countdown.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityInfoBaseListValue
{
    [ProtoMemberAttribute(1)]    
    //城市阵营信息
    public BattleCityBaseValue[] CityInfo;
    [ProtoMemberAttribute(2)]    
    //占领者信息
    public BattleCityOneValue OccupationInfo;
    /// <summary>
    /// IsMain uses 1 for attached and 2 for main city here, while BattleCityIncomeInfoListValue
    /// uses 1 for main.
    /// </summary>
    [ProtoMemberAttribute(3)]    
    //当前城池（1：依附，2：主城）
    public Int32 IsMain;
    [ProtoMemberAttribute(4)]    
    //依附的家族昵称
    public String FamilyNameAtt;
    [ProtoMemberAttribute(5)]    
    //结束倒计时
    public Int32 CutDown;
}
