/*
 * Protobuf-net response wrapping an ActionResult and a FormValue array, formList.
 */
using ProtoBuf;
[ProtoContract]
public class ResultFormListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public FormValue[] formList;  
}
