/*
 * Protobuf reply carrying an action result, a get value, time text and a description.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class PresultGetOrderValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public int get;
    [ProtoMember(3)]
    public string time_str;
    [ProtoMember(4)]
    public string active_desc;
}
