/*
 * Protobuf reply wrapping an action result and pay-accumulation data.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ResultPayAccListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public PayAccActivityListValue listValue;
}
