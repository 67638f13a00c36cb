/*
 * Login reply: the action result and the energy auto-refill settings as ListSettingPanelValue
 * entries.
 */
using ProtoBuf;

[ProtoContract]
public class ResultLoginGameValue
{
    [ProtoMemberAttribute(1)]    
    //操作结果True=正确，False=错误
    public ActionResult actionResult;
    [ProtoMemberAttribute(2)]    
    //精力自动补充的配置
    public ListSettingPanelValue[] listValue;
}
