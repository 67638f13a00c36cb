/*
 * Protobuf record for one activity entry, with its start and end time strings, title and
 * description.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class AllActivityListValue
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public int active;
    [ProtoMember(3)]
    public int ctype;
    [ProtoMember(4)]
    public string stime;

    [ProtoMember(5)]
    public string etime;

    [ProtoMember(6)]
    public string active_title;

    [ProtoMember(7)]
    public string active_desc;
}
