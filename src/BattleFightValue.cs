/*
 * Reply to a battle: the action result, the full battle record and the map battle result.
 */
using ProtoBuf;

[ProtoContract]
public class BattleFightValue
{
    [ProtoMemberAttribute(1)]    
    //操作结果（1：成功，其它失败）
    public ActionResult actionResult;
    [ProtoMemberAttribute(2)]    
    //战斗信息
    public BattleInfoValue battleInfo;
    [ProtoMemberAttribute(3)]    
    //战斗结果信息
    public BattleMapResultValue fight_result;
}
