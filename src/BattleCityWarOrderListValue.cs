/*
 * War-order view: city camp flags, winners as nickname and score rows, and the phase flag, with no
 * countdown.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityWarOrderListValue
{
    [ProtoMemberAttribute(1)]    
    //城市阵营信息
    public BattleCityBaseValue[] CityInfo;
    [ProtoMemberAttribute(2)]    
    //胜方
    public BattleCityWarOrderInfoValue[] Flist;
    [ProtoMemberAttribute(3)]    
    //当前战令0：非战斗进行时间；1：战斗进行时间
    public Int32 CurOrder;
}
