using ProtoBuf;

/// <summary>
/// 种族之戒
/// </summary>
[ProtoContract]
public class CrystalValue
{
    /// <summary>
    /// 1:种族之戒活动; 2:圣魔之戒活动
    /// </summary>
    [ProtoMember(1)]
    public int id;

    /// <summary>
    /// 战姬Id
    /// </summary>
    [ProtoMember(2)]
    public int user_id;

    /// <summary>
    /// 白装抽个数
    /// </summary>
    [ProtoMember(3)]
    public int b_num;

    /// <summary>
    /// 黄装抽个数
    /// </summary>
    [ProtoMember(4)]
    public int p_num;

    /// <summary>
    /// 位置和种族类型
    /// </summary>
    [ProtoMember(5)]
    public CrystalPosValue[] refresh_arr;

    /// <summary>
    /// 是否开启种族之戒(Res.CRYSTAL_CLOSE;Res.CRYSTAL_OPEN)
    /// </summary>
    [ProtoMember(6)]
    public int status;

    /// <summary>
    /// 种族之戒和圣魔之戒开启方式
    /// </summary>
    [ProtoMember(7)]
    public int open_type;
}

/// <summary>
/// 位置和种族类型
/// </summary>
[ProtoContract]
public class CrystalPosValue
{
    /// <summary>
    /// 策划表'race'列
    /// </summary>
    [ProtoMember(1)]
    public int pos;

    /// <summary>
    /// 策划表'type'列(1:人;2:铸;3:魔;4:妖;7:魔器)
    /// </summary>
    [ProtoMember(2)]
    public int type;

    /// <summary>
    /// 已抽次数
    /// </summary>
    [ProtoMember(3)]
    public int num;
}
