/*
 * Live city-war status: camp flags, attacker and defender with scores, the winning families, the
 * current war-order phase and its countdown.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityWarInfoListValue
{
    [ProtoMemberAttribute(1)]    
    //城市阵营信息
    public BattleCityBaseValue[] CityInfo;
    [ProtoMemberAttribute(2)]    
    //攻方
    public BattleCityFamilyInfoValue AkList;
    [ProtoMemberAttribute(3)]    
    //防方
    public BattleCityFamilyInfoValue DfList;
    [ProtoMemberAttribute(4)]    
    //胜方
    public BattleCityFamilyInfoValue[] Flist;
    [ProtoMemberAttribute(5)]    
    //当前战令0：非战斗进行时间；1：战斗进行时间
    public Int32 CurOrder;
    [ProtoMemberAttribute(6)]    
    //战令时间倒计时
    public Int32 TimeDown;
}
