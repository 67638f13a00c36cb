/*
 * Banquet state for a family, with its claim log as BanquetEventLogValue entries.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BanquetValue
{
    [ProtoMemberAttribute(1)]    
    //宴会id
    public Int32 Id;
    [ProtoMemberAttribute(2)]    
    //家族id
    public Int32 Family_id;
    [ProtoMemberAttribute(3)]    
    //领取宝箱情况（以类型区分）
    public BanquetEventLogValue[] Sign_array;
    [ProtoMemberAttribute(4)]    
    //创建时间
    public Int32 Ctime;
    [ProtoMemberAttribute(5)]    
    //显示临时id（0：没有临时宴会；其它：临时宴会的宴会id）
    public Int32 Activate_id;
    /// <summary>
    /// Status takes three values: -1 ended, 0 running, 1 about to open the box.
    /// </summary>
    [ProtoMemberAttribute(6)]    
    //显示状态（结束-1stop，0ing,正常，1start-即将开盒）
    public Int32 Status;
}
