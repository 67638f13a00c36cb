using ProtoBuf;

/// <summary>
/// keyvo is positional: each of its five slots counts the material whose id sits at the same
/// position in the listed order, so reordering either side breaks the match. Array fields with no
/// elements can arrive null.
/// </summary>
[ProtoContract]
public class TreasuryMapValue
{
    /// <summary>
    /// 地图id
    /// </summary>
    [ProtoMember(1)]
    public int treasury_id;
    /// <summary>
    /// 当前回合数
    /// </summary>
    [ProtoMember(2)]
    public int round; 
    /// <summary>
    /// 地图数据
    /// </summary>
    [ProtoMember(3)]
    public TreasuryMapDataValue[] mapdata;
    /// <summary>
    /// 玩家当前坐标
    /// </summary>
    [ProtoMember(4)]
    public string cur_coor;
    /// <summary>
    /// 宝藏开启坐标
    /// </summary>
    [ProtoMember(5)]
    public string birth_coor;
    /// <summary>
    /// 购买次数
    /// </summary>
    [ProtoMember(6)]
    public int buy_proc;
    /// <summary>
    /// 开启次数
    /// </summary>
    [ProtoMember(7)]
    public int open_proc ;
    /// <summary>
    /// 免费次数
    /// </summary>
    [ProtoMember(8)]
    public int free_proc;
    /// <summary>
    /// 探索进度
    /// </summary>
    [ProtoMember(9)]
    public int discovery;
    /// <summary>
    /// 购买军令开启战斗，0：未购买，1：已购买
    /// </summary>
    [ProtoMember(10)]
    public int buy_army;
    /// <summary>
    /// 奖励信息
    /// </summary>
    [ProtoMember(11)]
    public CommonRewardValue[] rewardinfo;
    /// <summary>
    /// 当前军令
    /// </summary>
    [ProtoMember(12)]
    public int army_num;
    /// <summary>
    /// 军令值
    /// </summary>
    [ProtoMember(13)]
    public int army_num_max;
    /// <summary>
    /// 任务信息
    /// </summary>
    [ProtoMember(14)]
    public TreasuryTaskValue[] taskvo;
    /// <summary>
    /// 藏宝图合成材料[0, 0, 0, 0, 0],分别对应材料id[182, 183, 184, 185, 186]
    /// </summary>
    [ProtoMember(15)]
    public int[] keyvo;
}
