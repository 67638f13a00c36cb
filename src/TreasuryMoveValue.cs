using ProtoBuf;

/// <summary>
/// 挪动返回
/// </summary>

[ProtoContract]
public class TreasuryMoveValue
{
    /// <summary>
    /// 当前位置
    /// </summary>
    [ProtoMember(1)]
    public string cur_coor;
    /// <summary>
    /// 获得的奖励
    /// </summary>
    [ProtoMember(2)]
    public CommonRewardValue[] get_reward;
    /// <summary>
    /// 战斗类型
    /// </summary>
    [ProtoMember(3)]
    public string battle_type;
    /// <summary>
    /// 战斗信息
    /// </summary>
    [ProtoMember(4)]
    public string battle_key;
    /// <summary>
    /// 战斗结果
    /// </summary>
    [ProtoMember(5)]
    public int win;
    /// <summary>
    /// 多少次通关
    /// </summary>
    [ProtoMember(6)]
    public int pass;
    /// <summary>
    /// 损兵
    /// </summary>
    [ProtoMember(7)]
    public BattleLoseArmyValue lostarmy;

}
