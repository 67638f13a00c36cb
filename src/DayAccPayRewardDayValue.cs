/*
 * Protobuf daily-pay reward record, plus an untagged holder that pairs it with a gold amount.
 */
using ProtoBuf;
using LitJson;

/// <summary>
/// Not a protobuf contract, so it is only a client-side wrapper.
/// </summary>
public class DayAccPayRewardDayData
{
    public DayAccPayRewardDayValue value;
    public int gold;
}

[ProtoContract]
public class DayAccPayRewardDayValue
{
    [ProtoMember(1)]
    public int gold;
    [ProtoMember(2)]
    public int can_get;
    [ProtoMember(3)]
    public CommonRewardValue[] award;
}
