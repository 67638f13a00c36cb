using ProtoBuf;

/// <summary>
/// 地宫关卡内容
/// </summary>
[ProtoContract]
public class PalaceNpcValue
{
    /// <summary>
    /// 地宫id
    /// </summary>
    [ProtoMember(1)]
    public int mausoleum_id;
    /// <summary>
    /// 地宫层id
    /// </summary>
    [ProtoMember(2)]
    public int lay_id;
    /// <summary>
    /// 是否重生  0 不重生 1 重生
    /// </summary>
    [ProtoMember(3)]
    public int Reborn;
    /// <summary>
    /// 购买生命次数
    /// </summary>
    [ProtoMember(4)]
    public int Buy_life;
    /// <summary>
    /// npc信息
    /// </summary>
    [ProtoMember(5)]
    public PalaceNpcInfoValue[] npcinfo;
    /// <summary>
    /// 奖励记录
    /// </summary>
    [ProtoMember(6)]
    public CommonRewardValue[] reward_record;
    /// <summary>
    /// 结果记录
    /// </summary>
    [ProtoMember(7)]
    public PalaceChartRightValue[] result_record;
    /// <summary>
    /// 已购买次数
    /// </summary>
    [ProtoMember(8)]
    public int buy_proc;
    /// <summary>
    /// 免费次数
    /// </summary>
    [ProtoMember(9)]
    public int free_time;
}
