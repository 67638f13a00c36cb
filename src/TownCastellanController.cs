/// <summary>
/// Forwards Unity's OnDestroy to CallMethod under the same name.
/// </summary>
public class TownCastellanController : Script
{
    private void OnDestroy()
    {
        CallMethod("OnDestroy");
    }
}
