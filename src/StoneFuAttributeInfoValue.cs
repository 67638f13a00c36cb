/*
 * Protobuf-net message holding one main attribute entry and an array named two.
 */
using ProtoBuf;
[ProtoContract]
public class StoneFuAttributeInfoValue
{
    [ProtoMember(1)]
    public StoneFuAttributeInfoListValue main;
    [ProtoMember(2)]
    public StoneFuAttributeInfoListValue[] two;
}
