/*
 * One entry in a banquet's box-claim log, held in BanquetValue.Sign_array, where Type tells player
 * claims from system ones.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BanquetEventLogValue
{
    [ProtoMemberAttribute(1)]    
    //宴会类型（1：玩家；2：系统）
    public Int32 Type;
    [ProtoMemberAttribute(2)]    
    //玩家id
    public Int32 User_id;
    [ProtoMemberAttribute(3)]    
    //玩家昵称
    public String Nickname;
    [ProtoMemberAttribute(4)]    
    //领取宝箱个数
    public Int32 Box_num;
}
