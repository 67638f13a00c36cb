/*
 * Income state: which city type the income comes from, hours of income so far and the remaining
 * allocation time.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleCityIncomeInfoListValue
{
    [ProtoMemberAttribute(1)]    
    //当前收益城池（1：主城；2：食城）
    public Int32 IsMain;
    [ProtoMemberAttribute(2)]    
    //收益小时数
    public Int32 CurHour;
    [ProtoMemberAttribute(3)]    
    //剩余分配总计时间
    public Int32 RemainTime;
}
