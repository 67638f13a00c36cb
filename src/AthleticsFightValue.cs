/*
 * Protobuf record of a fight outcome: a battle key and a win flag.
 */
using ProtoBuf;

[ProtoContract]
public class AthleticsFightValue
{
	[ProtoMember(1)]
	public string battle_key;

	[ProtoMember(2)]
	public int win_flag;

}
