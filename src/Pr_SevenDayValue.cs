/*
 * SetToggleValue is a plain client holder that pairs an XmlSetConfig row with an index and is not
 * serialized. The other classes are protobuf-net contracts for the seven-day responses.
 * PresultSevenDayRedValue carries one SevenDayRedValue per day with an int array of red flags.
 * PresultSevenDayListValue carries one SevenDayListValue holding task rows and the start, end and
 * remaining time fields.
 */
using ProtoBuf;

/// <summary>
/// 那些已完成了奖励及已经领取了奖励
/// </summary>
public class SetToggleValue
{
    /// <summary>
    /// xml config 数据
    /// </summary>
    public XmlSetConfig xml;

    /// <summary>
    /// 第几名
    /// </summary>
    public int index;

    /// <summary>
    /// When no index is given, index is 0.
    /// </summary>
    public SetToggleValue(XmlSetConfig xml, int index = 0)
    {
        this.xml = xml;
        this.index = index;
    }
}

/// <summary>
/// 七日训练返回数据
/// </summary>
[ProtoContract]
public class ListSevenTaskValue
{
    [ProtoMember(1)]
    public string id;

    [ProtoMember(2)]
    public int num;

    [ProtoMember(3)]
    public int finish;
}

/// <summary>
/// 七日训练公告红点
/// </summary>
[ProtoContract]
public class PresultSevenDayRedValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public SevenDayRedValue[] listvo;
}


[ProtoContract]
public class SevenDayRedValue
{
    [ProtoMember(1)]
    public int day;

    [ProtoMember(2)]
    public int[] red;
}

/// <summary>
/// 七日训练返回数据
/// </summary>
[ProtoContract]
public class PresultSevenDayListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    /// <summary>
    /// listvo is a single object here, unlike the array that the red-point response carries.
    /// </summary>
    [ProtoMember(2)]
    public SevenDayListValue listvo;
}

[ProtoContract]
public class SevenDayListValue
{
    [ProtoMember(1)]
    public ListSevenTaskValue[] info;

    /// <summary>
    /// startTime and endTime come as strings, while remainingTime and rewardTime come as ints.
    /// </summary>
    [ProtoMember(2)]
    public string startTime;

    [ProtoMember(3)]
    public string endTime;

    [ProtoMember(4)]
    public int remainingTime;

    [ProtoMember(5)]
    public int rewardTime;

    [ProtoMember(6)]
    public int days;
}
