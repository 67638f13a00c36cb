/*
 * Protobuf-net message for one formation record. It holds ids at tags 1 to 3, level at 4, nine
 * slot values pos1 to pos9 at tags 5 to 13, and is_on at 14.
 */
using ProtoBuf;
 [ProtoContract]
public class FormValue
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public int user_id;
    [ProtoMember(3)]
    public int form_id;

    [ProtoMember(4)]
    public int level;
    /// <summary>
    /// The slots are separate fields rather than an array, so each posN keeps its own fixed tag.
    /// </summary>
    [ProtoMember(5)]
    public int pos1;
    [ProtoMember(6)]
    public int pos2;
    [ProtoMember(7)]
    public int pos3;
    [ProtoMember(8)]
    public int pos4;
    [ProtoMember(9)]
    public int pos5;
    [ProtoMember(10)]
    public int pos6;
    [ProtoMember(11)]
    public int pos7;
    [ProtoMember(12)]
    public int pos8;
    [ProtoMember(13)]
    public int pos9;
    [ProtoMember(14)]
    public int is_on;

}
