/*
 * Protobuf-net response wrapping an ActionResult and an EmailValue array, emailvo.
 */
using ProtoBuf;

[ProtoContract]
public class ResultEmailVaule
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public EmailValue[] emailvo;
}
