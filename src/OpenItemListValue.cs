/*
 * Protobuf reply wrapping an action result and a list of items.
 */
using ProtoBuf;

[ProtoContract]
public class OpenItemListValue
{

    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public ItemValue[] listVO;
}
