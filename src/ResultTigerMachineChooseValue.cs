/*
 * Protobuf reply wrapping an action result and a choose result.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ResultTigerMachineChooseValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    
    [ProtoMember(2)]
    public TigerChooseValue listValue;
}
