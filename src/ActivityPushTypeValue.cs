/*
 * Protobuf record pairing a push type string with a user id.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ActivityPushTypeValue
{
	[ProtoMember(1)]
	public string type;
    [ProtoMember(2)]
    public int userid;
}
