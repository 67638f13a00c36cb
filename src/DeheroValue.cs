/*
 * Protobuf record of one opponent hero's id, level and quality.
 */
using ProtoBuf;

[ProtoContract]
public class DeheroValue
{
	[ProtoMember(1)]
	public int hero_id;
	[ProtoMember(2)]
	public int hero_lv;
    [ProtoMember(3)]
    public int quality;
}
