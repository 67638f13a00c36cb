/*
 * Protobuf-net response wrapping an ActionResult and an array of FarmlandValue entries.
 */
using ProtoBuf;

[ProtoContract]
public class FarmlandListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public FarmlandValue[] listvo;
}
