/*
 * Protobuf-net response wrapping an ActionResult and a PlaceValue array, listvo.
 */
using ProtoBuf;
[ProtoContract]
public class ResultPlaceValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public PlaceValue[] listvo;
}
