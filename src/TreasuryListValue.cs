/*
 * Protobuf message with an action result, a treasury id and a free-use count.
 */
using ProtoBuf;

[ProtoContract]
public class TreasuryListValue
{
    /// <summary>
    /// 操作结果
    /// </summary>
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public int treasury_id;
    [ProtoMember(3)]
    public int free_proc;
}
