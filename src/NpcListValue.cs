using System;
using ProtoBuf;

/// <summary>
/// One NPC on an instance map.
/// </summary>
[ProtoContract]
public class NpcListValue
{
    [ProtoMemberAttribute(1)]    
    //npc是否已经被打倒（0：否；1：是）
    public Int32 is_beat;
    /// <summary>
    /// degree runs from 0 to 3.
    /// </summary>
    [ProtoMemberAttribute(2)]    
    //NpcThe degree of//0-3,Mountain bandit, a rebel, rebel army, army, and finally for the conquest
    public Int32 degree;
    [ProtoMemberAttribute(3)]    
    //npcId
    public Int32 npc_id;
    [ProtoMemberAttribute(4)]    
    //是否可以战斗（0：否；1：是）
    public Int32 fight;
    [ProtoMemberAttribute(5)]    
    //显示（0：否；1：是）
    public Int32 show;
}
