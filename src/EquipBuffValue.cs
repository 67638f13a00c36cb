/*
 * Protobuf-net message for one buff, with buff_id at tag 1 and ctime at tag 2.
 */
using ProtoBuf;
[ProtoContract]
public class EquipBuffValue
{
    [ProtoMember(1)]
    public int buff_id;
    [ProtoMember(2)]
    public int ctime; // 时间
}
