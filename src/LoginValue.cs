/*
 * Protobuf-net response pairing an ActionResult with a UdidValue, at tags 1 and 2.
 */
using ProtoBuf;

[ProtoContract]
public class LoginValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public UdidValue info;
}
