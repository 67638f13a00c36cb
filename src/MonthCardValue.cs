/*
 * Protobuf record of month card state: charge type, buy status, days left, claim flag and two
 * reward lists.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class MonthCardValue
{
    [ProtoMember(1)]
    public int Charge_id;      //  充值类型

    [ProtoMember(2)]
    public int Buy_status;     //  月卡状态

    [ProtoMember(3)]
    public int Left_day;       //   剩余时间

    [ProtoMember(4)]
    public int Is_get;         //  是否领取

    [ProtoMember(5)]
    public CommonRewardValue[] Comm_reward;           //  普通奖励

    [ProtoMember(6)]
    public CommonRewardValue[] Super_reward;          //  至尊奖励
}
