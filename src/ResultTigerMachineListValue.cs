/*
 * Protobuf reply wrapping an action result and machine list data.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ResultTigerMachineListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public TigerMachineListValue listValue;
}
