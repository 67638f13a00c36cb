/*
 * One setting as an id and a three-state flag, sent in arrays by ResultLoginGameValue.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class ListSettingPanelValue
{
    [ProtoMemberAttribute(1)]    
    //配置id
    public Int32 id;
    [ProtoMemberAttribute(2)]    
    //配置标识（0：默认，1：是，2：取消）
    public Int32 flag;
}
