/*
 * Protobuf reply wrapping an action result and daily accumulated-pay data.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ResultDayPayAccListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public PayDayAccActivityListValue listValue;
}
