/*
 * Reply with the action result and free-build counts for each building type.
 */
using ProtoBuf;

[ProtoContract]
public class ResultFreeActionListValue
{
    [ProtoMemberAttribute(1)]    
    //操作结果True=正确，False=错误
    public ActionResult actionResult;
    [ProtoMemberAttribute(2)]    
    //免费建造次数数据
    public FreeBuildActionListValue[] listValue;
}
