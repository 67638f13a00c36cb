/*
 * Protobuf reply for enhancement: result, updated items, a ctime value and an is_crit array.
 */
using ProtoBuf;

[ProtoContract]
public class ResultStrengthenListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public ItemValue[] listVO;

	[ProtoMember(3)]
	public int ctime;

	/// <summary>
	/// Per-entry integers, tagged 4 and held separately from listVO.
	/// </summary>
	[ProtoMember(4)]
	public int[] is_crit;
}
