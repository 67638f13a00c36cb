/*
 * Protobuf-net message for one farmland entry, with tags 1 through 10. place_id and huid arrive as
 * strings, while area_id and pos are integers.
 */
using ProtoBuf;

[ProtoContract]
public class FarmlandValue
{
    [ProtoMember(1)]
    public int user_id;
    [ProtoMember(2)]
    public int end_time;
    [ProtoMember(3)]
    public int protect_time; 
    [ProtoMember(4)]
    public string nickname;
    [ProtoMember(5)]
    public string family_name;
    [ProtoMember(6)]
    public int level;
    [ProtoMember(7)]
    public string place_id;
    [ProtoMember(8)]
    public int area_id;
    [ProtoMember(9)]
    public int pos;
    [ProtoMember(10)]
    public string huid;

    /// <summary>
    /// This field has no ProtoMember tag, so protobuf-net skips it when serializing or
    /// deserializing.
    /// </summary>
    public string type;
}
