/*
 * Outcome of a map battle: key and type, rewards, winner, quick-battle flag, extra currency
 * rewards, each hero's exp changes and the power each side lost.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleMapResultValue
{
    [ProtoMemberAttribute(1)]    
    //战斗key
    public String battle_key;
    [ProtoMemberAttribute(2)]    
    //地图战斗类型
    public String battle_type;
    [ProtoMemberAttribute(3)]    
    //奖励信息
    public CommonRewardValue[] rewardinfo;
    /// <summary>
    /// This win field uses the fixed codes 0, 1 and 2, while FightMapResultValue.win is coded
    /// differently.
    /// </summary>
    [ProtoMemberAttribute(4)]    
    //胜利方 （0:平局；1:攻击方胜利; 2:防守方胜利）
    public Int32 win;
    [ProtoMemberAttribute(5)]    
    //快速战斗 （0:否；1:是）
    public Int32 quick;
    [ProtoMemberAttribute(6)]    
    //额外的奖励（货币）
    public CommonRewardValue[] extrewardinfo;
    [ProtoMemberAttribute(7)]    
    //武将战斗后会的信息
    public MapHeroValue[] herolist;
    [ProtoMemberAttribute(8)]    
    public BattleLoseArmyValue losearmy;
}
