/*
 * Outcome of a map fight, like BattleMapResultValue but without the power-loss field and with a
 * differently coded win field.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class FightMapResultValue
{
    [ProtoMemberAttribute(1)]    
    //战斗key
    public String battle_key;
    [ProtoMemberAttribute(2)]    
    //地图战斗类型
    public String battle_type;
    [ProtoMemberAttribute(3)]    
    //奖励信息
    public CommonRewardValue[] reward_info;
    [ProtoMemberAttribute(4)]    
    //战斗结果(!mtime :失败；mtime：胜利；0：平局)
    public Int32 win;
    [ProtoMemberAttribute(5)]    
    //是否快速战斗(0：否；1：是)
    public Int32 quick;
    [ProtoMemberAttribute(6)]    
    //额外的奖励（当前金币）
    public CommonRewardValue[] extreward_info;
    /// <summary>
    /// hero_list gives each hero's level and exp changes as MapHeroValue entries.
    /// </summary>
    [ProtoMemberAttribute(7)]    
    //武将信息
    public MapHeroValue[] hero_list;
}
