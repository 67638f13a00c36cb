/*
 * Protobuf-net message pairing an attribute_type code with its attribute_val.
 */
using ProtoBuf;
[ProtoContract]
public class StoneFuAttributeInfoListValue
{
    [ProtoMember(1)]
    public int attribute_type;
    [ProtoMember(2)]
    public int attribute_val;
}
