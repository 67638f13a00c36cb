using ProtoBuf;

/// <summary>
/// 进入地宫返回的数据
/// </summary>
[ProtoContract]
public class PalaceMapValue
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
    /// 是否被盗取  0 没人盗取 1已被人盗取
    /// </summary>
    [ProtoMember(3)]
    public int is_broken;
    /// <summary>
    /// 免费次数
    /// </summary>
    [ProtoMember(4)]
    public int free_time;
    /// <summary>
    /// 购买次数
    /// </summary>
    [ProtoMember(5)]
    public int buy_proc;
    /// <summary>
    /// 该层通关次数
    /// </summary>
    [ProtoMember(6)]
    public int pass;
    /// <summary>
    /// 购买的生命次数
    /// </summary>
    [ProtoMember(7)]
    public int buy_life;
}
