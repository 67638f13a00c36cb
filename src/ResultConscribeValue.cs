/*
 * Protobuf message pairing an action result with a hero list and crystal data.
 */
using ProtoBuf;


[ProtoContract]
public class ResultConscribeValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public HeroValue[] heroList;
    [ProtoMember(3)]
    public CrystalValue crystal;
}
