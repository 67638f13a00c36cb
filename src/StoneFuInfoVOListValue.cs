/*
 * Protobuf-net message for one entry with ids, num, star, pos, level and a nested
 * StoneFuAttributeInfoValue, at tags 1 to 8.
 */
using ProtoBuf;
[ProtoContract]
public class StoneFuInfoVOListValue
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public int itemid;
    [ProtoMember(3)]
    public int num;
    [ProtoMember(4)]
    public int star;
    [ProtoMember(5)]
    public int heroid;
    [ProtoMember(6)]
    public int pos;
    [ProtoMember(7)]
    public int level;
    [ProtoMember(8)]
    public StoneFuAttributeInfoValue att;

    /// <summary>
    /// These two fields are untagged, so protobuf-net neither writes nor reads them.
    /// </summary>
    public bool mIsOpenStar;
    public bool isSelect;
}
