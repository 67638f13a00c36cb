/*
 * Protobuf record of a continuous-pay activity, with day count, time info, description and the
 * per-day reward list.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ContinuePayListValue
{
    [ProtoMember(1)]
    public int daynum;

    [ProtoMember(2)]
    public int remainingTime;

    [ProtoMember(3)]
    public string time_str;

    [ProtoMember(4)]
    public string active_desc;

    [ProtoMember(5)]
    public ContinuePayRewardListValue[] award;
}
