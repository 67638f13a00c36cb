// @RootType Controller

public class TavernSummonController : Controller 
{
    /// <summary>
    /// Forwards Unity's OnDestroy to the scripted handler through CallMethod.
    /// </summary>
    private void OnDestroy()
    {
        base.CallMethod("OnDestroy");
    }
}
