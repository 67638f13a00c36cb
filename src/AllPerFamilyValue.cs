/*
 * Describes one family as twelve protobuf-net fields tagged 1 to 12, and is sent as an element of
 * AllFamilyValue.listVO.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class AllPerFamilyValue
{
    [ProtoMemberAttribute(1)]    
    //家族ID
    public Int32 Id;
    [ProtoMemberAttribute(2)]    
    //家族名称
    public String Name;
    [ProtoMemberAttribute(3)]    
    //家族等级
    public Int32 Level;
    [ProtoMemberAttribute(4)]    
    //当前家族人数
    public Int32 Cur_player;
    [ProtoMemberAttribute(5)]    
    //家族人数上限
    public Int32 Max_player;
    [ProtoMemberAttribute(6)]    
    //族长名称
    public String Owner_name;
    [ProtoMemberAttribute(7)]    
    //族长官衔
    public String Own_lv;
    [ProtoMemberAttribute(8)]    
    //族长头像
    public String Huid;
    [ProtoMemberAttribute(9)]    
    //家族描述
    public String Desc;
    /// <summary>
    /// Have_apply is a String, unlike the other flags, so its 0 and 1 arrive as text and must be
    /// compared as strings.
    /// </summary>
    [ProtoMemberAttribute(10)]    
    //是否已经申请加入家族（0：未申请，1：已申请）
    public String Have_apply;
    [ProtoMemberAttribute(11)]    
    //是否检测等级才能申请（0：不检测；1：检测）
    public Int32 Is_check;
    /// <summary>
    /// Check_lv only takes effect when Is_check is 1.
    /// </summary>
    [ProtoMemberAttribute(12)]    
    //检测玩家等级才能申请
    public Int32 Check_lv;
}
