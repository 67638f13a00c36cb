/*
 * Family id and name pair, used for the winner, attacker and defender of a report.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityFamilyInfoBaseValue
{
    [ProtoMemberAttribute(1)]    
    //Family huid
    public String Family_huId;
    [ProtoMemberAttribute(2)]    
    //家族昵称
    public String Family_name;
}
