/// <summary>
/// Opens the limited-time item popup: Show loads and instantiates the prefab, registers it with
/// PopupManager, and sets the item before InitLight and the "Start" and "CommitData" calls. Start
/// forwards to CallMethod before base.Start().
/// </summary>
public class ShopLimitTimePopup : UIAutoCommitBehaviour {
    public LimitStoreItemValue mEquipValue;

    public static void Show(LimitStoreItemValue itemValue, UnityEngine.Transform parent = null) {
        UnityEngine.GameObject prefab = AssetManager.LoadAtModule("ShopLimitedTimeInfoPopup", "Shop");
        UnityEngine.GameObject popup = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(prefab);
        ShopLimitTimePopup window = popup.GetComponent<ShopLimitTimePopup>();
        PopupManager.AddPopup(popup, true, false, parent);
        window.mEquipValue = itemValue;
        window.InitLight();
        window.CallMethod("Start");
        window.CallMethod("CommitData");
    }


    protected override void Start() {
        this.CallMethod("Start", (object)null);
        base.Start();
    }

    protected override void CommitData() {
        this.CallMethod("CommitData", (object)null);
    }
}
