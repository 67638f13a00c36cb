/*
 * Protobuf reply wrapping an action result and the bundle list.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ResultBundledItemListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public BundledItemListValue listValue;
}
