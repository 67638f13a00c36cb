/*
 * One player in a city-battle sign-up list, used by both BattleCityApplyInfoListValue and
 * BattleCityReportInfoListValue.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityApplyInfoBaseValue
{
    [ProtoMemberAttribute(1)]    
    //玩家id
    public Int32 Userid;
    [ProtoMemberAttribute(2)]    
    //玩家昵称
    public String Nickname;
    [ProtoMemberAttribute(3)]    
    //玩家等级
    public Int32 Level;
}
