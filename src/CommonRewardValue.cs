/*
 * One reward line shared by battle and item results: reward kind, currency type, item or unit id
 * and count.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class CommonRewardValue
{
    [ProtoMemberAttribute(1)]    
    //奖励类型（物品或者军团）
    public Int32 bid;
    [ProtoMemberAttribute(2)]    
    //货币类型
    public String ctype;
    [ProtoMemberAttribute(3)]    
    //物品ID或者兵种ID
    public Int32 id;
    [ProtoMemberAttribute(4)]    
    //物品数量或者兵种数量
    public Int32 num;
}
