using ProtoBuf;
/// <summary>
/// 地图数据
/// </summary>

[ProtoContract]
public class TreasuryMapDataValue
{
    [ProtoMember(1)]
    public string coor;
    [ProtoMember(2)]
    public int eid;
    /// <summary>
    /// 探索关卡id, 宝藏关卡 0 ， 空格子1
    /// </summary>
    [ProtoMember(3)]
    public int cop;
    /// <summary>
    /// 未探测地图
    /// </summary>
    [ProtoMember(4)]
    public int etype;

    [ProtoMember(5)]
    public int gdoor;

    /// <summary>
    /// Turns the cell back into an empty square, since cop 1 means empty; coor and gdoor keep their
    /// values.
    /// </summary>
    public void Clear()
    {
        eid = 0;
        cop = 1;
        etype = 0;
    }
}
