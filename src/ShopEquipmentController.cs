/// <summary>
/// Forwards OnDestroy to CallMethod under the same name.
/// </summary>
public class ShopEquipmentController : Controller {
    protected override void OnDestroy() {
        this.CallMethod("OnDestroy", (object)null);
    }
}
