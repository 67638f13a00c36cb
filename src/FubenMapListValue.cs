/*
 * State of one map: its id, whether it is open, its NPCs as NpcListValue entries, and the energy
 * spent against the maximum.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class FubenMapListValue
{
    [ProtoMemberAttribute(1)]    
    //地图ID
    public Int32 map_id;
    [ProtoMemberAttribute(2)]    
    //是否开启（0：关闭；1：开启）
    public Int32 is_open;
    [ProtoMemberAttribute(3)]    
    //npc信息
    public NpcListValue[] npc_info;
    [ProtoMemberAttribute(4)]    
    //当前消耗的精力
    public Int32 cur_star;
    [ProtoMemberAttribute(5)]    
    //最大可消耗精力
    public Int32 star_num;
}
