/*
 * Protobuf record pairing an id with a num carried as text.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class MachineChooseListValue
{
    [ProtoMember(1)]
    public int id;

    [ProtoMember(2)]
    public string num;
}
