/*
 * State of one building: type, level, stored money, production update time and a broken flag, sent
 * in ResultBuildingValue.blist.
 */
using System;
using ProtoBuf;

[ProtoContract]//建筑
public class BuildingValue
{
    [ProtoMemberAttribute(1)]    
    //建筑类型
    public Int32 bid;
    [ProtoMemberAttribute(2)]    
    //建筑等级
    public Int32 clv;
    [ProtoMemberAttribute(3)]    
    //建筑储量
    public Int32 money;
    [ProtoMemberAttribute(4)]    
    //产值更新时间
    public Int32 ptime;
    [ProtoMemberAttribute(5)]    
    //建筑是否报废（1：报废,0：正常）
    public Int32 broken;
}
