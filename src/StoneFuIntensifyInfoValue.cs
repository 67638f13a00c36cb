/*
 * Protobuf-net response with an ActionResult, an intensifySuc integer and one
 * StoneFuAttributeInfoValue.
 */
using ProtoBuf;
[ProtoContract]
public class StoneFuIntensifyInfoValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public int intensifySuc;
    [ProtoMember(3)]
    public StoneFuAttributeInfoValue list_vo;
}
