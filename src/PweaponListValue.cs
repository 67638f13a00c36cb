/*
 * Protobuf-net message of an item_id and a cost; isSelect lacks a tag, so it stays local.
 */
using ProtoBuf;

[ProtoContract]
public class PweaponListValue
{
    [ProtoMember(1)]
    public int item_id;
    [ProtoMember(2)]
    public int cost;
    public bool isSelect;
}
