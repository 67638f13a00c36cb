/*
 * One cooldown queue slot: a finished flag, a time and the building type being upgraded.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class ColdListValue
{
    [ProtoMemberAttribute(1)]    
    //是否冷却完成
    public Boolean flag;
    [ProtoMemberAttribute(2)]    
    //冷却时间
    public Int32 ctime;
    [ProtoMemberAttribute(3)]    
    //升级的建筑类型
    public Int32 qid;
    /// <summary>
    /// Clear resets the slot to the defaults an empty protobuf message would give.
    /// </summary>
    public void Clear()
    {
        qid = 0;
        ctime = 0;
        flag = false;
    }
}
