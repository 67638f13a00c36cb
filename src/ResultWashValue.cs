/*
 * Protobuf reply wrapping an action result and updated items.
 */
using ProtoBuf;

[ProtoContract]
public class ResultWashValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public ItemValue[] listVO;
}
