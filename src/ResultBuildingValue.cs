/*
 * Buildings reply: the action result, every building's state, the cooldown queue, the maximum team
 * size and a tribute status.
 */
using System;
using ProtoBuf;

[ProtoContract]//建筑
public class ResultBuildingValue
{
    [ProtoMemberAttribute(1)]    
    //操作结果True=正确，False=错误
    public ActionResult actionResult;
    [ProtoMemberAttribute(2)]    
    //建筑值
    public BuildingValue[] blist;
    [ProtoMemberAttribute(3)]    
    //冷却队队列值
    public ColdListValue[] coldlist;
    [ProtoMemberAttribute(4)]    
    //最大出征人数（默认为空，登录不发）
    public Int32 maxteam;
    /// <summary>
    /// paid_status runs opposite to the other flags: 1 means not yet paid and 0 means paid.
    /// </summary>
    [ProtoMemberAttribute(5)]    
    //是否已经进贡贡品（1：未进贡，0：已进贡）
    public Int32 paid_status;
}
