/*
 * Protobuf reply for the week reward list, with the action result, reward entries, a ctime value
 * and the activity time window.
 */
using ProtoBuf;

[ProtoContract]
public class AthleticsRewardListValue
{
	[ProtoMember(1)]
	public ActionResult actionResult;
	[ProtoMember(2)]
	public AthleticsWeekRewardValue[] athleticsWeekReward;

	[ProtoMember(3)]
	public int ctime;

    // 活动时间
    [ProtoMember(4)]
    public string start_time;

    [ProtoMember(5)]
    public string end_time;
}
