/*
 * Forwards OnDestroy and CommitData to methods of the same names through CallMethod.
 */
using UnityEngine;

/// <summary>
/// 顶部背包、资源栏
/// </summary>
public class UserController : UIAutoCommitBehaviour
{
    private void OnDestroy()
    {
        CallMethod("OnDestroy", null);
    }

    protected override void CommitData()
    {
        CallMethod("CommitData", null);
    }
}
