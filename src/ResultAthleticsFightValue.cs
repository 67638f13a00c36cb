/*
 * Protobuf reply wrapping an action result and a fight outcome.
 */
using ProtoBuf;

[ProtoContract]
public class ResultAthleticsFightValue
{
	[ProtoMember(1)]
	public ActionResult actionResult;

	[ProtoMember(2)]
	public AthleticsFightValue athleticsFight;
}
