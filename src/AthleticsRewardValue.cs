/*
 * Protobuf record of a reward as a bid and its count.
 */
using ProtoBuf;

[ProtoContract]
public class AthleticsRewardValue
{
	[ProtoMember(1)]
	public int bid;

	[ProtoMember(2)]
	public int num;

}
