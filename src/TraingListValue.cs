/*
 * Protobuf-net response wrapping an ActionResult and a TraningValue array, traningList.
 */
using ProtoBuf;
[ProtoContract]
public class TraingListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public TraningValue[] traningList;
}
