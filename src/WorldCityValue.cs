/*
 * Protobuf-net message for one world city entry, with tags 1 through 9. buff_id arrives as a
 * string, while buff_time and coldtime are integers. ResultWorldCityValue carries these entries as
 * an array.
 */
using ProtoBuf;
 [ProtoContract]
public class WorldCityValue
{
    [ProtoMember(1)]
    public int place_id;
    [ProtoMember(2)]
    public int family_id;
    [ProtoMember(3)]
    public string family_name;
    [ProtoMember(4)]
    public int max_region;
    [ProtoMember(5)]
    public string buff_id;
    [ProtoMember(6)]
    public int buff_time;
    [ProtoMember(7)]
    public int is_own; //是否有人
    [ProtoMember(8)]
    public int coldtime;// 冷却时间，也就是迁城后迁城不能迁去的时间
    [ProtoMember(9)]
    public string huid;
}
