/*
 * Protobuf record of a pay-accumulation activity, plus a holder that adds a stage target and a
 * gold value to one reward record.
 */
using ProtoBuf;
using LitJson;

public class PayAccActivityListData
{
    /// <summary>
    /// Plain wrapper with no ProtoContract, so it is never serialized itself.
    /// </summary>
    public PayAccActivityRewardValue value;
    //  这阶段需要累积的金额
    public int activityNum;
    public int gold;
}

[ProtoContract]
public class PayAccActivityListValue
{
    [ProtoMember(1)]
    public int gold;

    [ProtoMember(2)]
    public int remainingTime;

    [ProtoMember(3)]
    public string time_str;

    [ProtoMember(4)]
    public string active_desc;

    [ProtoMember(5)]
    public PayAccActivityRewardValue[] award;
}
