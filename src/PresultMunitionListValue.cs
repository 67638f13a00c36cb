/*
 * Protobuf-net response wrapping an ActionResult and a PmunitionValue array.
 */
using ProtoBuf;

[ProtoContract]
public class PresultMunitionListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public PmunitionValue[] listvo;
}
