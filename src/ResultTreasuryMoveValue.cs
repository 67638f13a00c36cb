/*
 * Protobuf message wrapping an action result around one move payload.
 */
using ProtoBuf;

[ProtoContract]
public class ResultTreasuryMoveValue
{
    /// <summary>
    /// 操作结果
    /// </summary>
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public TreasuryMoveValue listvo;
}
