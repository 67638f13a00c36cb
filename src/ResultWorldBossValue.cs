/*
 * Protobuf contract pairing an ActionResult with a WorldBossValue, under tags 1 and 2.
 */
using ProtoBuf;

[ProtoContract]
public class ResultWorldBossValue
{
	[ProtoMember(1)]
	public ActionResult actionResult;

	[ProtoMember(2)]
	public WorldBossValue bossVO;

}
