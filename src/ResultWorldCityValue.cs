/*
 * Protobuf-net response wrapping an ActionResult and a WorldCityValue array, listvo.
 */
using ProtoBuf;

[ProtoContract]
public class ResultWorldCityValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public WorldCityValue[] listvo;
}
