/*
 * One side of a battle: server and player ids, nickname, level, avatar, family name, combat power
 * and family id.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleUserInfoValue
{
    /// <summary>
    /// serverid and userid are Strings, matching the string ids in FightingCourseValue and
    /// FightKillValue.
    /// </summary>
    [ProtoMemberAttribute(1)]
    //服务器id
    public String serverid;
    [ProtoMemberAttribute(2)]    
    //玩家id
    public String userid;
    [ProtoMemberAttribute(3)]    
    //玩家昵称
    public String nickName;
    [ProtoMemberAttribute(4)]    
    //玩家等级
    public Int32 level;
    [ProtoMemberAttribute(5)]    
    //玩家头像
    public Int32 headid;
    [ProtoMemberAttribute(6)]    
    //家族名称
    public String familyName;
    [ProtoMemberAttribute(7)]    
    //战斗力
    public Int32 power;
    [ProtoMemberAttribute(8)]    
    //家族id
    public String huid;
}
