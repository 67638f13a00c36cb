/*
 * City-battle sign-up lists for both families, each an array of BattleCityApplyInfoBaseValue, plus
 * a deadline countdown.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityApplyInfoListValue
{
    [ProtoMemberAttribute(1)]    
    //一号家族战队列表
    public BattleCityApplyInfoBaseValue[] FirstBattleList;
    [ProtoMemberAttribute(2)]    
    //二号家族战队列表
    public BattleCityApplyInfoBaseValue[] TwoBattleList;
    [ProtoMemberAttribute(3)]    
    //报名报名截止时间
    public Int32 DownTime;
}
