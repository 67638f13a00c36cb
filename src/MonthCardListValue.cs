/*
 * Protobuf reply wrapping an action result and month card data.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class MonthCardListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public MonthCardValue value;
}
