/*
 * Protobuf record of one bundle: its reward items, old and current price, and buy state.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class BundledItemValue
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public CommonRewardValue[] iteminfo;
    [ProtoMember(3)]
    public int oldPrice;
    [ProtoMember(4)]
    public int curPrice;
    [ProtoMember(5)]
    public int buy;
}
