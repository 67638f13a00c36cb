/*
 * Protobuf per-day reward record, plus an untagged holder that pairs such a record with a day
 * number.
 */
using ProtoBuf;
using LitJson;

/// <summary>
/// Plain holder with no ProtoContract, so it is never serialized itself.
/// </summary>
public class ContinuePayRewardListData
{
    public ContinuePayRewardListValue value;
    //  是第几天
    public int day;
}

[ProtoContract]
public class ContinuePayRewardListValue
{
    [ProtoMember(1)]
    public int has;     //  是否已领取

    [ProtoMember(2)]
    public int day;     //  是第几天

    [ProtoMember(3)]
    public CommonRewardValue[] reward;
}
