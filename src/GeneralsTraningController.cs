
/// <summary>
/// 武将修炼界面
/// </summary>
public class GeneralsTraningController : Script
{
    /// <summary>
    /// Passes Unity's destroy callback on to the script by name.
    /// </summary>
    private void OnDestroy()
    {
        CallMethod("OnDestroy");
    }
}
