/*
 * Protobuf record of the machine screen: timing, description, vote types and choose list.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class TigerMachineListValue
{
    [ProtoMember(1)]
    public int remainingTime;
    [ProtoMember(2)]
    public string time_str;

    [ProtoMember(3)]
    public string active_desc;

    /// <summary>
    /// Both arrays hold id-plus-text pairs; gold and num arrive as strings.
    /// </summary>
    [ProtoMember(4)]
    public VoteGoldMachineValue[] votetype;

    [ProtoMember(5)]
    public MachineChooseListValue[] chooselist;
}
