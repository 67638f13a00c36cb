/*
 * One player in a team face-off: avatar id, name, replay key and a win flag.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleTeamAgainstFigureListValue
{
    [ProtoMemberAttribute(1)]    
    //战队对抗玩家头像id
    public String Family_huId;
    [ProtoMemberAttribute(2)]    
    //战队对抗玩家名称
    public String Family_name;
    [ProtoMemberAttribute(3)]    
    //战队PK玩家战斗回放
    public String Battle_key;
    [ProtoMemberAttribute(4)]    
    //赢的一方（0：没赢；1：赢）
    public Int32 WinSdie;
}
