using ProtoBuf;
/// <summary>
/// 获取地图数据返回
/// </summary>

[ProtoContract]
public class ResultTreasuryMapValue
{
    /// <summary>
    /// 操作结果
    /// </summary>
    [ProtoMember(1)]
    public ActionResult actionResult;
    /// <summary>
    /// listvo carries the whole map state; it is null when omitted.
    /// </summary>
    [ProtoMember(2)]
    public TreasuryMapValue listvo;
}
