/*
 * Protobuf-net message pairing a pos with an itemId, at tags 1 and 2.
 */
using ProtoBuf;
[ProtoContract]
public class GeneralsCultureData
{
    [ProtoMember(1)]
    public int pos;
    [ProtoMember(2)]
    public int itemId;
}
