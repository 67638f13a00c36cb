/*
 * Protobuf-net message carrying an item_id and a num count, at tags 1 and 2.
 */
using ProtoBuf;
[ProtoContract]
public class BuyWeaponValue
{
    [ProtoMember(1)]
    public int item_id;
    [ProtoMember(2)]
    public int num;
}
