/*
 * Protobuf-net message for one record, with id, user_id, pos_id, level, ctime, status and hero_id
 * at tags 1 to 7.
 */
using ProtoBuf;
[ProtoContract]
public class TraningValue
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public int user_id;
    [ProtoMember(3)]
    public int pos_id;
    [ProtoMember(4)]
    public int level;
    [ProtoMember(5)]
    public int ctime;
    [ProtoMember(6)]
    public int status;
    [ProtoMember(7)]
    public int hero_id;
}
