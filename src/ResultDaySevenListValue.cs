/*
 * Protobuf reply with an action result, seven-day reward entries, time text and a description.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ResultDaySevenListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public DaySevenListValue[] listValue;

    [ProtoMember(3)]
    public string time_str;

    [ProtoMember(4)]
    public string active_desc;
}
