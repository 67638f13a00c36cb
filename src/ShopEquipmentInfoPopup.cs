/// <summary>
/// Opens the equipment info popup: Show loads the prefab from the "Shop" module, instantiates it
/// and registers it with PopupManager, then sets item and type before InitLight and the "Start" and
/// "CommitData" calls, so those calls see the data.
/// </summary>
public class ShopEquipmentInfoPopup : UIAutoCommitBehaviour {
    public ItemStoreItemValue mEquipValue;

    public int mType;

    public static void Show(ItemStoreItemValue itemValue, int type, UnityEngine.Transform parent = null) {
        UnityEngine.GameObject prefab = AssetManager.LoadAtModule("ShopEquipmentInfoPopup", "Shop");
        UnityEngine.GameObject popup = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(prefab);
        ShopEquipmentInfoPopup window = popup.GetComponent<ShopEquipmentInfoPopup>();
        PopupManager.AddPopup(popup, true, false, parent);
        window.mEquipValue = itemValue;
        window.mType = type;
        window.InitLight();
        window.CallMethod("Start");
        window.CallMethod("CommitData");
    }

    protected override void CommitData() {
        this.CallMethod("CommitData", (object)null);
    }
}
