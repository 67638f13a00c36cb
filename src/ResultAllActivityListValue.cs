/*
 * Protobuf reply wrapping an action result and activity entries.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ResultAllActivityListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public AllActivityListValue[] listValue;
}
