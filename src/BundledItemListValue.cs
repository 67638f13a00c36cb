/*
 * Protobuf record of a bundle offer list, with remaining time, time text, description and the
 * bundles.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class BundledItemListValue
{
    [ProtoMember(1)]
    public int remainingTime;

    [ProtoMember(2)]
    public string time_str;

    [ProtoMember(3)]
    public string active_desc;

    [ProtoMember(4)]
    public BundledItemValue[] listvalue;
}
