/*
 * Protobuf record of a choose result: a num and an array of chosen values.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class TigerChooseValue
{
    [ProtoMember(1)]
    public int num;
    [ProtoMember(2)]
    public int[] choose;
}
