/*
 * Protobuf reply wrapping an action result and continuous-pay data.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ResultContinuePayListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public ContinuePayListValue listValue;
}
