/*
 * Protobuf reply with an action result, a flag and a num.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ResultGameFirstPayValue
{
	[ProtoMember(1)]
	public ActionResult actionResult;
	[ProtoMember(2)]
	public int flag;
	[ProtoMember(3)]
	public int num;
}
