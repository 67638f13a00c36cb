/*
 * Protobuf reply wrapping an action result and seven-day entries.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class RresultPayAccListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public DaySevenListValue[] listValue;
}
