/*
 * Protobuf-net message of twelve tagged members, numbered 1 to 12, delivered inside LoginValue
 * after an ActionResult. type, user_name, p_name, p_uid, is_ios_url and check_key are strings, and
 * the rest are ints.
 */
using ProtoBuf;
[ProtoContract]
public class UdidValue
{
    [ProtoMember(1)]
    public string type;
    [ProtoMember(2)]
    public int status;
    [ProtoMember(3)]
    public int server_id;
    [ProtoMember(4)]
    public int user_id;
    [ProtoMember(5)]
    public string user_name;
    [ProtoMember(6)]
    public string p_name;
    [ProtoMember(7)]
    public string p_uid;
    [ProtoMember(8)]
    public int p_status;
    [ProtoMember(9)]
    public int is_ios_version;
    [ProtoMember(10)]
    public int is_ios_update;
    [ProtoMember(11)]
    public string is_ios_url;
    [ProtoMember(12)]
    public string check_key;
}
