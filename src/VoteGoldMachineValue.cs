/*
 * Protobuf record pairing an id with a gold value carried as text.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class VoteGoldMachineValue
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public string gold;
}
