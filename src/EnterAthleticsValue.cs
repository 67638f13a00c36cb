/*
 * Protobuf reply for entering athletics: result, player state, timing, reward-open flag and
 * opponents.
 */
using ProtoBuf;

[ProtoContract]
public class EnterAthleticsValue
{

	[ProtoMember(1)]
	public ActionResult actionResult;

	[ProtoMember(2)]
	public AthleticsValue athleticsData; 

	[ProtoMember(3)]
	public int ctime;

	[ProtoMember(4)]
	public int reward_open;

    [ProtoMember(5)]
    public DefianterValue[] defianter;
}
