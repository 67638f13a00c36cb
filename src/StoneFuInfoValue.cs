/*
 * Protobuf-net response wrapping an ActionResult and a StoneFuInfoVOListValue array, list_vo.
 */
using ProtoBuf;
[ProtoContract]
public class StoneFuInfoValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public StoneFuInfoVOListValue[] list_vo;
}
