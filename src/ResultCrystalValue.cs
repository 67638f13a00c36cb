/*
 * Protobuf message pairing an action result with crystal data.
 */
using ProtoBuf;


[ProtoContract]
public class ResultCrystalValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public CrystalValue crystal;
}
