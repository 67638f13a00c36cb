/*
 * Same two fields under the same tags as BattleCityFamilyInfoBaseValue, plus a score at tag 3.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityFamilyInfoValue
{
    [ProtoMemberAttribute(1)]    
    //Family huid
    public String Family_huId;
    [ProtoMemberAttribute(2)]    
    //家族昵称
    public String Family_name;
    [ProtoMemberAttribute(3)]    
    //积分
    public Int32 Num;
}
