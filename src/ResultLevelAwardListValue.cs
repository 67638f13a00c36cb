/*
 * Protobuf reply wrapping an action result and a level award list.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ResultLevelAwardListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public LevelAwardListValue listValue;
}
