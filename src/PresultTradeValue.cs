/*
 * Protobuf-net response carrying an ActionResult and a single trade integer.
 */
using ProtoBuf;
[ProtoContract]
public class PresultTradeValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public int trade;
}
