/*
 * Sender profile attached to a chat message as ChatValue.data: ids, avatar, level, power, server
 * and region, hostility, family and nickname.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class ChatDataValue
{
    /// <summary>
    /// This playerId is sent separately from ChatValue.playerId, so the message carries the sender
    /// id twice.
    /// </summary>
    [ProtoMemberAttribute(1)]    
    //玩家id
    public Int32 playerId;
    [ProtoMemberAttribute(2)]    
    //玩家头像
    public Int32 avatarId;
    [ProtoMemberAttribute(3)]    
    //玩家等级
    public Int32 level;
    [ProtoMemberAttribute(4)]    
    //玩家战力
    public Int32 power;
    [ProtoMemberAttribute(5)]    
    //玩家区服id
    public Int32 placeId;
    [ProtoMemberAttribute(6)]    
    //玩家战区id
    public Int32 regionId;
    [ProtoMemberAttribute(7)]    
    //玩家是否敌方
    public Int32 hostile;
    [ProtoMemberAttribute(8)]    
    //家族名称
    public String familyName;
    [ProtoMemberAttribute(9)]    
    //玩家昵称
    public String nickName;
}
