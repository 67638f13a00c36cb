using ProtoBuf;
/// <summary>
/// 地宫层npc信息
/// </summary>
[ProtoContract]
public class ResultPalaceDataValue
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
    public PalaceNpcValue listValue;
}
