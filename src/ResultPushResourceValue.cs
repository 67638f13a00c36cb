/*
 * Protobuf contract holding an array of PushResourceValue records as field 1, so several entries
 * travel in one message.
 */
using ProtoBuf;

[ProtoContract]
public class ResultPushResourceValue
{
	[ProtoMember(1)]
	public PushResourceValue[] listvo;

}
