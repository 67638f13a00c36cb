/*
 * Protobuf record of one level award: flag, level and reward list.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class LevelAwardValue
{
    [ProtoMember(1)]
    public int flag;

    [ProtoMember(2)]
    public int level;

    [ProtoMember(3)]
    public CommonRewardValue[] award;
}
