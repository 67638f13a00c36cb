/*
 * Protobuf reply carrying an action result, an activity description and an open time.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class PresultActiveDescValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public string activedesc;
    [ProtoMember(3)]
    public string open_time;
}
