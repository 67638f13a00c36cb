/*
 * Reply to a building upgrade: the action result and the updated cooldown queue.
 */
using ProtoBuf;

[ProtoContract]//结果
public class BuildUpLevelValue
{
    [ProtoMemberAttribute(1)]    
    //操作结果True=正确，False=错误
    public ActionResult actionResult;
    [ProtoMemberAttribute(2)]    
    //冷却队队列
    public ColdListValue[] coldlist;
}
