/*
 * Protobuf-net response wrapping an ActionResult and a MilitaryValue array, listVO.
 */
using ProtoBuf;
[ProtoContract]
public class ResultMilitaryValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public MilitaryValue[] listVO;
}
