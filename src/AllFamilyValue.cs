/*
 * Protobuf-net reply listing families: an ActionResult, one AllPerFamilyValue per family, a
 * creation cooldown in seconds, a create flag and a total count.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class AllFamilyValue
{
    [ProtoMemberAttribute(1)]    
    //操作结果（1：成功，其它失败）
    public ActionResult actionResult;
    [ProtoMemberAttribute(2)]    
    //家族列表
    public AllPerFamilyValue[] listVO;
    [ProtoMemberAttribute(3)]    
    //创建冷却剩余时间（单位为秒）
    public Int32 ctime;
    [ProtoMemberAttribute(4)]    
    //1可以，0 不可以(是否有创建列表)
    public Int32 can_create;
    /// <summary>
    /// total_num is sent on its own and is not derived from the length of listVO.
    /// </summary>
    [ProtoMemberAttribute(5)]    
    //家族总数
    public Int32 total_num;
}
