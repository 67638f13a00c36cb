/*
 * Reply to using an item: the action result and the dropped rewards.
 */
using ProtoBuf;

[ProtoContract]//使用物品后的结果信息
public class UseItemListValue
{
    [ProtoMemberAttribute(1)]    
    //是否成功
    public ActionResult actionResult;
    [ProtoMemberAttribute(2)]    
    //掉落物
    public CommonRewardValue[] list;
}
