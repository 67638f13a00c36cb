/*
 * Protobuf-net message of a user_id, three medal counts and an mTime integer, at tags 1 to 5.
 */
using ProtoBuf;

[ProtoContract]
public class MedalValue
{
    [ProtoMember(1)]
    public int user_id;
    [ProtoMember(2)]
    public int copper_medal; //铜勋章数
    [ProtoMember(3)]
    public int sliver_medal;  //银勋章数
    [ProtoMember(4)]
    public int gold_medal;//金勋章数
    [ProtoMember(5)]
    public int mTime; //上次发送时间
}
