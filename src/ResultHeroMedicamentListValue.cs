/*
 * Protobuf-net response wrapping an ActionResult and a HeroMedicamentValue array, listValue.
 */
using ProtoBuf;
[ProtoContract]
public class ResultHeroMedicamentListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public HeroMedicamentValue[] listValue;
}
