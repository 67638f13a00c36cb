/*
 * Protobuf record of a daily accumulated-pay activity, with the current day's reward and
 * accumulated-day rewards.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class PayDayAccActivityListValue
{
    [ProtoMember(1)] public int gold;
    [ProtoMember(2)] public int remainingTime;
    [ProtoMember(3)] public string time_str;
    [ProtoMember(4)] public string active_desc;
    //  购买多少次
    [ProtoMember(5)] public int proc_count;

    /// <summary>
    /// Single record for today; award holds the list of accumulated-day rewards.
    /// </summary>
    [ProtoMember(6)] public DayAccPayRewardDayValue day_pay;
    [ProtoMember(7)] public DayAccPayRewardAccDayValue[] award;
}
