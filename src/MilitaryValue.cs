/*
 * Protobuf-net message pairing a tech_id with its cur_level, at tags 1 and 2.
 */
using ProtoBuf;
[ProtoContract]
public class MilitaryValue
{
    [ProtoMember(1)]
    public int tech_id;
    [ProtoMember(2)]
    public int cur_level;
}
