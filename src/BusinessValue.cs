/*
 * Protobuf-net message pairing a business_id with its cur_level, at tags 1 and 2.
 */
using ProtoBuf;
[ProtoContract]
public class BusinessValue
{
    [ProtoMember(1)]
    public int business_id;
    [ProtoMember(2)]
    public int cur_level;
}
