/*
 * Protobuf record of one property entry: a type string, its number and an index.
 */
using ProtoBuf;

[ProtoContract]
public class BasepropertyValue
{

	[ProtoMember(1)]
	public int num;
	
	[ProtoMember(2)]
	public string type;
	
	[ProtoMember(3)]
	public int idx;
}
