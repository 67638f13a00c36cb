using ProtoBuf;

/// <summary>
/// 地宫npc信息
/// </summary>
[ProtoContract]
public class PalaceNpcInfoValue
{
    /// <summary>
    /// npc_id
    /// </summary>
    [ProtoMember(1)]
    public int npc_id;
    /// <summary>
    /// npc是否被击败  0 没有被击败 1 已被击败
    /// </summary>
    [ProtoMember(2)]
    public int is_beat;
    /// <summary>
    /// 本次是否能立即击败  0 不能立即击败 1 能立即击败
    /// </summary>
    [ProtoMember(3)]
    public int can_beat;
}
