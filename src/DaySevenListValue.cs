/*
 * Protobuf record of one seven-day reward, plus a holder that adds a local selection flag.
 */
using ProtoBuf;
using LitJson;

/// <summary>
/// Untagged wrapper, so isSelected never goes to the server.
/// </summary>
public class DaySevenListData
{
    public DaySevenListValue value;
    public bool isSelected;
}

[ProtoContract]
public class DaySevenListValue
{
    [ProtoMember(1)]
    public CommonRewardValue[] award;
    [ProtoMember(2)]
    public int day;
    [ProtoMember(3)]
    public int flag;
}
