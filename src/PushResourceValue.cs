/*
 * Protobuf contract with a type string, an int value and an extra string, tagged 1 to 3.
 */
using ProtoBuf;

[ProtoContract]
public class PushResourceValue
{
	[ProtoMember(1)]
	public string type;
	[ProtoMember(2)]
	public int value;

	[ProtoMember(3)]
	public string str;
}
