/// <summary>
/// Forwards Unity's OnDestroy to the script layer by calling CallMethod("OnDestroy") with no
/// arguments.
/// </summary>
public class CampAdvancedContoller : Script {

    void OnDestroy()
    {
        CallMethod("OnDestroy", null);
    }
}
