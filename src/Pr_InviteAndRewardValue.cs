public class FBFriendValue
{
    //是否选中
    public bool isSelect;
    //朋友名
    public string name;
}

/// <summary>
/// 绑定成功
/// </summary>
public class InvideRewardValue
{
    /// <summary>
    /// 1 已领取 2 未领取
    /// </summary>
    public int state;

    public XmlInvideNum xml;

    /// <summary>
    /// The xml argument may be omitted; a null value is stored anyway and only logged, not
    /// rejected.
    /// </summary>
    public InvideRewardValue(XmlInvideNum xml = null)
    {
        this.xml = xml;

        if (xml == null)
            Logger.Log("XmlInvideNum 数据类型为 null");
    }

    /// <summary>
    /// 0 已领取 1 可邀请 2 式神可以领取的奖励 3 功勋可领
    /// </summary>
    public static int cur = 0;

}
