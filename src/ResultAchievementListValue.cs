/*
 * Protobuf reply wrapping an action result and achievement records.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class ResultAchievementListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public AchievementValue[] achievementList;	// 成就物品
}
