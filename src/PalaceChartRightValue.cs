using ProtoBuf;

/// <summary>
/// 地宫领藏结果信息
/// </summary>
[ProtoContract]
public class PalaceChartRightValue
{
    /// <summary>
    /// 地宫id
    /// </summary>
    [ProtoMember(1)]
    public int mausoleum_id;
    /// <summary>
    /// 层
    /// </summary>
    [ProtoMember(2)]
    public int lay_id;
    /// <summary>
    /// npc_id
    /// </summary>

    [ProtoMember(3)]
    public int npc_id;
    /// <summary>
    /// 奖励信息
    /// </summary>
    [ProtoMember(4)]
    public CommonRewardValue[] reward;
}
