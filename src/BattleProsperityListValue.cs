/*
 * Protobuf-net message for one entry with a nickname, num and use_id. mRanking has no ProtoMember
 * tag, so it stays off the wire.
 */
using ProtoBuf;

[ProtoContract]
public class BattleProsperityListValue
{
    [ProtoMember(1)]
    public string nickname;
    [ProtoMember(2)]
    public int num;
    [ProtoMember(3)]
    public int use_id;
    public int mRanking;
}
