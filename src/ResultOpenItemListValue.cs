/*
 * Protobuf-net response wrapping an ActionResult and an ItemValue array, listValue.
 */
using ProtoBuf;
[ProtoContract]
public class ResultOpenItemListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public ItemValue[] listValue;  
}
