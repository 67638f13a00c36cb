/*
 * One ranking row pairing a player nickname with a score.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityRankingInfoListValue
{
    [ProtoMemberAttribute(1)]    
    //玩家昵称
    public String Nickname;
    [ProtoMemberAttribute(2)]    
    //积分
    public Int32 Num;
}
