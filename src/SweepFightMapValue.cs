/*
 * Sweep reply: the action result and an array of FightMapResultValue results.
 */
using ProtoBuf;

[ProtoContract]
public class SweepFightMapValue
{
    [ProtoMemberAttribute(1)]    
    //操作结果（1：成功，其它失败）
    public ActionResult actionResult;
    [ProtoMemberAttribute(2)]    
    //战斗结果信息
    public FightMapResultValue[] resultVO;
}
