/*
 * Protobuf-net response with an ActionResult, a coldtime and a proc_num count.
 */
using ProtoBuf;
[ProtoContract]
public class ResultCollectionArmyValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public int coldtime;
    [ProtoMember(3)]
    public int proc_num;
}
