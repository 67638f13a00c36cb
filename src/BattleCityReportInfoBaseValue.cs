/*
 * One duel in a city-battle report: each side's level, nickname and avatar id, the winning side
 * and a key for replaying the fight.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityReportInfoBaseValue
{
    [ProtoMemberAttribute(1)]    
    //攻方级别
    public Int32 AkLevel;
    [ProtoMemberAttribute(2)]    
    //Ak昵称
    public String AkNickname;
    [ProtoMemberAttribute(3)]    
    //防方级别
    public Int32 DfLevel;
    [ProtoMemberAttribute(4)]    
    //df昵称
    public String DfNickname;
    [ProtoMemberAttribute(5)]    
    //胜利方
    public Int32 WinSide;
    [ProtoMemberAttribute(6)]    
    //战斗回放
    public String BattleKey;
    /// <summary>
    /// Avatar ids are Strings here, while ApplyListValue and ChatDataValue carry avatar ids as
    /// Int32.
    /// </summary>
    [ProtoMemberAttribute(7)]    
    //攻方头像id
    public String AkAvatarID;
    [ProtoMemberAttribute(8)]    
    //防方头像id
    public String DfAvatarID;
}
