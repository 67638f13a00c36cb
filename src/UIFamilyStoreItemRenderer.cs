/*
 * Renders one store entry from a StoreValue. Its item id feeds the embedded item renderer and two
 * config lookups, one for the quality-colored name and one for the price. Clicking the entry
 * raises "changeIcon" with the bound value.
 */
using UnityEngine;

public class UIFamilyStoreItemRenderer : UIItemRenderer
{
    private UIItemItemRenderer item;

    private UILabel mLblName;

    private UILabel mLblCost;

    protected override void Start()
    {
        this.item = UnityHelper.Get<UIItemItemRenderer>(base.transform, "ItemItemRender");
        this.mLblName = UnityHelper.GetLabel(base.transform, "LblName");
        this.mLblCost = UnityHelper.GetLabel(base.transform, "LblCost");
        UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickIcon);
        base.Start();
    }

    private void OnClickIcon(GameObject go)
    {
        base.eventHandler.Invoke("changeIcon", this.mData);
    }

    protected override void CommitData()
    {
        if (this.mData != null)
        {
            var bindStore = mData as StoreValue;
            XmlEquip xmlEquip = XmlModel.Get<XmlEquip>(bindStore.item_id);
            XmlFamilyStorePrice xmlFamilyStorePrice = XmlModel.Get<XmlFamilyStorePrice>(bindStore.item_id);
            this.item.Data = bindStore.item_id;
            // QulityStr, indexed by quality_id, opens the color tag that the trailing "[-]"
            // closes.
            this.mLblName.text = ColorConfig.QulityStr[xmlEquip.quality_id] + xmlEquip.item_name + "[-]";
            this.mLblCost.text = xmlFamilyStorePrice.sale_price.ToString();
        }
    }
}
