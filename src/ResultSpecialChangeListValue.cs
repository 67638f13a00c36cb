/*
 * Protobuf reply wrapping an action result and exchange list data.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ResultSpecialChangeListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public SpecialChangeListValue listValue;
}
