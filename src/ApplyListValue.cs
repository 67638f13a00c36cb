/*
 * One applicant entry: nickname, level, id and avatar id, under tags 1 to 4.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class ApplyListValue
{
    [ProtoMemberAttribute(1)]    
    //玩家昵称
    public String nickName;
    [ProtoMemberAttribute(2)]    
    //玩家等级
    public Int32 level;
    [ProtoMemberAttribute(3)]    
    //玩家id
    public Int32 user_id;
    [ProtoMemberAttribute(4)]    
    //玩家头像id
    public Int32 avatraID;
}
