/*
 * Protobuf-net result message. It carries status, result and msg, plus resource and level counters
 * at tags 4 to 10.
 */
using ProtoBuf;

[ProtoContract]
public class GeneralsTalentValue
{
    [ProtoMember(1)]
    public int status;
    [ProtoMember(2)]
    public int result;
    [ProtoMember(3)]
    public string msg;
    [ProtoMember(4)]
    public int gold;
    [ProtoMember(5)]
    public int silver;
    [ProtoMember(6)]
    public int orders;
    [ProtoMember(7)]
    public int exp;
    [ProtoMember(8)]
    public int max_exp;
    [ProtoMember(9)]
    public int level;
    [ProtoMember(10)]
    public int cold_time;
    /// <summary>
    /// This is a repeated int field at tag 11, which protobuf-net maps onto this array.
    /// </summary>
    [ProtoMember(11)]
    public int[] resultIntArray; 
}
