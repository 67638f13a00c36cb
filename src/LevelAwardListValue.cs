/*
 * Protobuf record of a level award list, with timing, description and per-level awards.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class LevelAwardListValue
{
    [ProtoMember(1)]
    public int remainingTime;

    [ProtoMember(2)]
    public string time_str;

    [ProtoMember(3)]
    public string active_desc3;

    [ProtoMember(4)]
    public LevelAwardValue[] info;
}
