/*
 * A player nickname and score, laid out like BattleCityRankingInfoListValue.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityWarOrderInfoValue
{
    [ProtoMemberAttribute(1)]    
    //玩家昵称
    public String Nickname;
    [ProtoMemberAttribute(2)]    
    //积分
    public Int32 Num;
}
