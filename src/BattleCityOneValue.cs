/*
 * Details of the family holding a city: its name, days held, city defence, troops and the best
 * player's nickname, sent as BattleCityInfoBaseListValue.OccupationInfo.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityOneValue
{
    [ProtoMemberAttribute(1)]    
    //占领家族名称
    public String FamilyName;
    [ProtoMemberAttribute(2)]    
    //当前城池保存的天数
    public Int32 Day;
    [ProtoMemberAttribute(3)]    
    //城防值
    public Int32 Citydf;
    [ProtoMemberAttribute(4)]    
    //兵
    public Int32 Armyforces;
    [ProtoMemberAttribute(5)]    
    //最好玩家昵称
    public String Nickname;
}
