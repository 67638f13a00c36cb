/*
 * Protobuf record of an exchange list, with timing, description and exchange entries.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class SpecialChangeListValue
{
    [ProtoMember(1)]
    public int remainingTime;

    [ProtoMember(2)]
    public string time_str;

    [ProtoMember(3)]
    public string active_desc;

    [ProtoMember(4)]
    public SpecialChangeValue[] award;
}
