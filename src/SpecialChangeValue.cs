using ProtoBuf;
using LitJson;

/// <summary>
/// Protobuf record of one exchange: id, required rewards, granted rewards and a cStat state value.
/// </summary>
[ProtoContract]
public class SpecialChangeValue
{
    [ProtoMember(1)]
    public int id;

    [ProtoMember(2)]
    public CommonRewardValue[] need;

    [ProtoMember(3)]
    public CommonRewardValue[] change;

    [ProtoMember(4)]
    public int cStat;
}
