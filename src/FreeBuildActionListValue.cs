/*
 * Free-build usage for one building type: its type code, the uses so far and the maximum number of
 * uses.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class FreeBuildActionListValue
{
    [ProtoMemberAttribute(1)]    
    //建筑类型（2=财政，3=国防，4=工业，5=研究，6=间谍，7=招贤）
    public Int32 type;
    [ProtoMemberAttribute(2)]    
    //操作当前次数
    public Int32 cur;
    [ProtoMemberAttribute(3)]    
    //最大操作次数
    public Int32 max;
}
