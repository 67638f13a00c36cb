/*
 * Protobuf record of wishing well state: current and maximum count, timing, description, gold
 * consume and restore values, and notice strings.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class WishingWellValue
{
    [ProtoMember(1)]
    public int curNum;
    [ProtoMember(2)]
    public int remainingTime;
    [ProtoMember(3)]
    public string time_str;
    [ProtoMember(4)]
    public string active_desc;
    [ProtoMember(5)]
    public int maxNum;
    [ProtoMember(6)]
    public int goldConsume;
    [ProtoMember(7)]
    public int goldRestore;
    [ProtoMember(8)]
    public string[] notice;
}
