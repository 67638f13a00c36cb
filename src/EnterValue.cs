/*
 * Protobuf-net message pairing an ActionResult at tag 1 with a PlayerValue at tag 2.
 */
using ProtoBuf;

[ProtoContract]
public class EnterValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public PlayerValue playerVO;
}
