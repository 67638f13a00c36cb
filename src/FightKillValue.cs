/*
 * Effect of one action on one unit: the acting ids and unit, whether it crit, countered, blocked
 * or died, the HP change, any buff, the action mode, timing and current HP. FightingCourseValue
 * holds arrays of these for the acting side and the target side, and its Clone calls the Clone
 * here for each entry.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class FightKillValue
{
    [ProtoMemberAttribute(1)]    
    //操作服务器id
    public String serverid;
    [ProtoMemberAttribute(2)]    
    //操作玩家id
    public String userid;
    [ProtoMemberAttribute(3)]    
    //操作tid
    public Int32 tid;
    [ProtoMemberAttribute(4)]    
    //该tid是否暴击（0：否，1：是）
    public Int32 isBao;
    [ProtoMemberAttribute(5)]    
    //该tid是否反击（0：否，1：是）
    public Int32 isFan;
    [ProtoMemberAttribute(6)]    
    //该tid是否格挡（0：否，1：是）
    public Int32 isBi;
    [ProtoMemberAttribute(7)]    
    //该tid是否死亡（0：否，1：是）
    public Int32 isDie;
    /// <summary>
    /// showNum is signed: for example 120 shows 120 HP lost, and -50 shows 50 HP healed.
    /// </summary>
    [ProtoMemberAttribute(8)]    
    //该tid掉出的血量（正数代表掉血；负数代表加血）
    public Int32 showNum;
    [ProtoMemberAttribute(9)]    
    //该tid产生的buff，没有则为空
    public String buff;
    [ProtoMemberAttribute(10)]    
    //该tid的行动模式（1：普通攻击，2：援助反击，3：技能攻击）
    public Int32 action;
    [ProtoMemberAttribute(11)]    
    //调整播放的时间
    public Int32 currentTime;
    [ProtoMemberAttribute(12)]    
    //当前血量
    public Int32 currentHp;
    /// <summary>
    /// Clone assigns every field to a new instance, and because each field is an Int32 or an
    /// immutable String, the copy shares no mutable state with the original.
    /// </summary>
    public FightKillValue Clone()
    {
        return new FightKillValue()
        {
            serverid = serverid,
            userid = userid,
            tid = tid,
            isBao = isBao,
            isFan = isFan,
            isBi = isBi,
            isDie = isDie,
            showNum = showNum,
            buff = buff,
            action = action,
            currentTime = currentTime,
            currentHp = currentHp
        };
    }
}
