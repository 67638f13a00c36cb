/*
 * One chat message: channel, custom id, text, sender id and names, target name, the sender's
 * profile and a contact string.
 */
using System;
using ProtoBuf;

[ProtoContract]//聊天数据
public class ChatValue
{
    [ProtoMemberAttribute(1)]    
    //频道id
    public Int32 channelId;
    [ProtoMemberAttribute(2)]    
    //自定义id
    public String specilId;
    [ProtoMemberAttribute(3)]    
    //聊天信息
    public String msg;
    [ProtoMemberAttribute(4)]    
    //玩家id
    public Int32 playerId;
    [ProtoMemberAttribute(5)]    
    //发出者名称
    public String playerName;
    [ProtoMemberAttribute(6)]    
    //对方名称(只针对世界聊天和私聊有效)
    public String tname;
    [ProtoMemberAttribute(7)]    
    //发出者名称(保留给用户系统发送类型的有效)
    public String pname;
    [ProtoMemberAttribute(8)]    
    //玩家信息
    public ChatDataValue data;
    [ProtoMemberAttribute(9)]    
    //自定义联系方式
    public String showinfo;

    /// <summary>
    /// index has no ProtoMember attribute, so protobuf-net neither writes nor reads it, and it
    /// stays -1 on each received message until client code sets it.
    /// </summary>
    public int index = -1;


}
