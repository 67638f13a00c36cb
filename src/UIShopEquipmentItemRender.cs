/// <summary>
/// List cell for the equipment shop: Start hooks the inner item renderer's clicks, CommitData hands
/// it a comma-joined string with the item id and gold price, and any click raises "Select" with the
/// store value.
/// </summary>
public class UIShopEquipmentItemRender : UIItemRenderer {
    private UIItemItemRenderer mItem;

    private ItemStoreItemValue mValue;

    protected override void Start() {
        this.mItem = UnityHelper.Get<UIItemItemRenderer>(base.transform, "ItemItemRender");
        this.mItem.eventHandler = new TypeEventHandler(this.OnClickItem);
        base.Start();
    }

    protected override void CommitData() {
        if (this.mData != null) {
            this.mValue = this.mData as ItemStoreItemValue;
            this.mItem.Data = "7," + this.mValue.item_id + "," + this.mValue.gold;
        }
    }

    private void OnClickItem(string type, object data) {
        if (this.eventHandler != null) {
            this.eventHandler("Select", this.mValue);
        }
    }
}
