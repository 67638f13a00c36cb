/*
 * Protobuf reply wrapping an action result and wishing well data.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ResultWishingWellListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public WishingWellValue listValue;
}
