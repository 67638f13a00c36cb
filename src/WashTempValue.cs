/*
 * One stat entry: the stat type, the base value's kind and value as text, combat power and an
 * index to send back.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class WashTempValue
{
    [ProtoMemberAttribute(1)]    
    //1. 物攻；2.物防；3.魔攻；4.魔防；5.体力
    public Int32 type;
    [ProtoMemberAttribute(2)]    
    //基础值类型
    public String operation;
    [ProtoMemberAttribute(3)]    
    //基础值
    public String value;
    [ProtoMemberAttribute(4)]    
    //战斗力
    public Int32 cv;
    /// <summary>
    /// Because idx is zero-based, the third stat is sent as 2.
    /// </summary>
    [ProtoMemberAttribute(5)]    
    //发给服务器的属性下标（从0开始）
    public Int32 idx;
}
