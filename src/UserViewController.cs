using UnityEngine;

/// <summary>
/// 用户系统设置View控制逻辑
/// </summary>
public class UserViewController : Script
{
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Start()
    {
        // No behaviour of its own; only the base start-up runs.
        base.Start();
    }
}
