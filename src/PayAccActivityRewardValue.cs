/*
 * Protobuf record of one accumulation reward: claimed flag, gold threshold and rewards.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class PayAccActivityRewardValue
{
    [ProtoMember(1)]
    public int has;     //  是否已领取

    [ProtoMember(2)]
    public int gold;

    [ProtoMember(3)]
    public CommonRewardValue[] reward;
}
