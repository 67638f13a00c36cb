/*
 * Reply to buying orders: the action result and how many purchases remain.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class ResultBuyOrderValue
{
    [ProtoMemberAttribute(1)]    
    //操作结果（1：成功，其它失败）
    public ActionResult actionResult;
    [ProtoMemberAttribute(2)]    
    //还可以购买次数
    public Int32 num;
}
