/*
 * Pairs a city id with its camp flag, and several city-battle messages send arrays of these.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityBaseValue
{
    [ProtoMemberAttribute(1)]    
    //城市id
    public Int32 Cityid;
    [ProtoMemberAttribute(2)]    
    //阵营标记（1：一号家族，2：二号家族，3：和平，0以上的非正确数字表示第几关注的参考攻打城池）
    public Int32 Cityflag;
}
