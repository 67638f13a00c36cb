/*
 * Protobuf record of one weekly reward entry, with its reward and get and open_reward flags.
 */
using ProtoBuf;

[ProtoContract]
public class AthleticsWeekRewardValue
{
	[ProtoMember(1)]
	public int id;

	[ProtoMember(2)]
	public AthleticsRewardValue reward;

	[ProtoMember(3)]
	public int get;

    [ProtoMember(4)]
    public int open_reward;

   /// <summary>
   /// Untagged, so it is not serialized and stays local only.
   /// </summary>
   public int num;
}
