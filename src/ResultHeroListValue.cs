/*
 * Protobuf-net response wrapping an ActionResult and a HeroValue array, heroList.
 */
using ProtoBuf;
[ProtoContract]
public class ResultHeroListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public HeroValue[] heroList;     
}
