/*
 * Protobuf-net response wrapping an ActionResult and a BusinessValue array, listVO.
 */
using ProtoBuf;
[ProtoContract]
public class ResultBusinessListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public BusinessValue[] listVO;
}
