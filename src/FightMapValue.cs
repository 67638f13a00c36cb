/*
 * Reply to a single map fight: the action result and one FightMapResultValue.
 */
using ProtoBuf;

[ProtoContract]
public class FightMapValue
{
    [ProtoMemberAttribute(1)]    
    //操作结果（1：成功，其它失败）
    public ActionResult actionResult;
    [ProtoMemberAttribute(2)]    
    //战斗结果信息
    public FightMapResultValue resultVO;
}
