/*
 * Protobuf message with an action result, a reward array in field 2, and a pass count.
 */
using ProtoBuf;

[ProtoContract]
public class ResultTreasuryFastPassValue
{
    /// <summary>
    /// 操作结果
    /// </summary>
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public CommonRewardValue[] rewardvo;
    /// <summary>
    /// 通关数量
    /// </summary>
    [ProtoMember(3)]
    public int pass;
}
