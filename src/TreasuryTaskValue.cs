using ProtoBuf;

/// <summary>
/// cur is progress toward max; nothing here keeps cur within max.
/// </summary>
[ProtoContract]
public class TreasuryTaskValue
{
    /// <summary>
    /// 任务id
    /// </summary>
    [ProtoMember(1)]
    public int taskid;
    /// <summary>
    /// 当前步骤
    /// </summary>
    [ProtoMember(2)]
    public int cur;
    /// <summary>
    /// 最大步骤
    /// </summary>
    [ProtoMember(3)]
    public int max;
}
