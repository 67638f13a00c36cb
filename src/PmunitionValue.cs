/*
 * Protobuf-net message pairing an item_id with an order_id, at tags 1 and 2.
 */
using ProtoBuf;

[ProtoContract]
public class PmunitionValue
{
    [ProtoMember(1)]
    public int item_id;
    [ProtoMember(2)]
    public int order_id;
}
