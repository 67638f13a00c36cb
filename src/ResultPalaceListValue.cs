using ProtoBuf;
/// <summary>
/// 地宫列表
/// </summary>
[ProtoContract]
public class ResultPalaceListValue
{
    /// <summary>
    /// 返回结果集
    /// </summary>
    [ProtoMember(1)]
    public ActionResult actionResult;
    /// <summary>
    /// 返回结果集
    /// </summary>
    [ProtoMember(2)]
    public PalaceMapValue[] listValue;
}
