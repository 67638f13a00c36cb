/*
 * Protobuf reply carrying an action result and an added order count.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class PresultActiveOrderValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public int addorder;
}
