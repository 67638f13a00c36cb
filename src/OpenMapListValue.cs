/*
 * Reply to opening a map: the action result, the map's state, a refresh time that calls for a new
 * request, a sweep end timestamp and the order purchase count.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class OpenMapListValue
{
    [ProtoMemberAttribute(1)]    
    //操作结果（1：成功，其它失败）
    public ActionResult actionResult;
    [ProtoMemberAttribute(2)]    
    //地图信息
    public FubenMapListValue listVO;
    [ProtoMemberAttribute(3)]    
    //刷新时间（超过则重新请求该方法）
    public Int32 time;
    [ProtoMemberAttribute(4)]    
    //扫荡结束时间（时间戳秒数）
    public Int32 clean_time;
    [ProtoMemberAttribute(5)]    
    //购买扫荡订单次数
    public Int32 buy_proc;
}
