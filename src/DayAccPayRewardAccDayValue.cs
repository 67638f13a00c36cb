/*
 * Protobuf record of one accumulated-day reward, with claimed flag, day number and awards.
 */
using ProtoBuf;
using LitJson;
[ProtoContract]
public class DayAccPayRewardAccDayValue
{
    [ProtoMember(1)]
    public int has; //  是否已领取
    [ProtoMember(2)]
    public int day; //  是第几天
    [ProtoMember(3)]
    public CommonRewardValue[] award;
}
