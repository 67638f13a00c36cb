/// <summary>
/// List cell for the limited-time shop taking either a LimitStoreItemValue, drawn as a
/// struck-through full price above a rounded-up discounted price, or an ItemStoreItemValue, drawn
/// with a single gold price. The name is coloured through ColorConfig.QulityStr by the equipment's
/// quality, and a click on the cell raises "Select" with the raw data.
/// </summary>
public class UIShopLimitedTimeItemRender : UIItemRenderer {
    private UIItemItemRenderer mItemItemRenderer;

    private UILabel mlblName;

    private UILabel mLblGoldNum;

    private UILabel mLblDiscountNum;

    private UISprite mSprGold1;

    private UISprite mSprGold2;

    private UISprite mSprLine;

    private UISprite mIsSelect;

    protected override void Start() {
        this.mItemItemRenderer = UnityHelper.Get<UIItemItemRenderer>(base.transform, "ItemItemRender");
        this.mlblName = UnityHelper.GetLabel(base.transform, "LblName");
        this.mLblGoldNum = UnityHelper.GetLabel(base.transform, "LblLv");
        this.mLblDiscountNum = UnityHelper.GetLabel(base.transform, "LblHeroEquip");
        this.mSprGold1 = UnityHelper.GetSprite(base.transform, "SprGold1");
        this.mSprGold2 = UnityHelper.GetSprite(base.transform, "SprGold2");
        this.mSprLine = UnityHelper.GetSprite(base.transform, "Line");
        this.mIsSelect = UnityHelper.GetSprite(base.transform, "light");
        UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickItem);
        base.Start();
    }

    protected override void CommitData() {
        if (this.mData != null) {
            if (this.mData is LimitStoreItemValue) {
                LimitStoreItemValue value = this.mData as LimitStoreItemValue;
                XmlEquip equip = XmlModel.Get<XmlEquip>(value.item_id);
                XmlShop shop = XmlModel.Get<XmlShop>(value.item_id);
                this.mlblName.text = ColorConfig.QulityStr[equip.quality_id] + equip.item_name + "[-]";
                this.mLblGoldNum.text = shop.cost.ToString();
                // The full price sits 5 units right of the first gold icon.
                this.mLblGoldNum.transform.localPosition = new UnityEngine.Vector3(this.mSprGold1.transform.localPosition.x + this.mSprGold1.localSize.x + 5f, this.mLblGoldNum.transform.localPosition.y, 1f);
                // A discount of 100 is written back as 95 into the data itself, so such an item is
                // shown at 95 percent.
                if (value.discount == 100) {
                    value.discount = 95;
                }
                // Price times discount percent, rounded up: cost 37 at 95 gives 35.15, shown as
                // 36, while 40 at 50 stays 20.
                float cost = (float)shop.cost * (float)value.discount / 100f;
                int cost2 = (cost > (int)cost) ? ((int)cost + 1) : (int)cost;
                this.mSprGold2.transform.localPosition = new UnityEngine.Vector3(this.mSprGold1.transform.localPosition.x, this.mLblDiscountNum.transform.localPosition.y, 1f);
                this.mLblDiscountNum.text = cost2.ToString();
                this.mLblDiscountNum.transform.localPosition = new UnityEngine.Vector3(this.mSprGold2.transform.localPosition.x + this.mSprGold2.localSize.x + 5f, this.mLblDiscountNum.transform.localPosition.y, 1f);
                this.mSprLine.gameObject.SetActive(true);
                // The line crosses the full price, starting 5 units left of its label, 10 units
                // wider than it and 10 high.
                this.mSprLine.transform.localPosition = new UnityEngine.Vector3(this.mLblGoldNum.transform.localPosition.x - 5f, this.mLblGoldNum.transform.localPosition.y, 1f);
                this.mSprLine.SetDimensions((int)this.mLblGoldNum.localSize.x + 10, 10);
                this.mItemItemRenderer.Data = "7," + equip.item_id + ",1";
                this.mIsSelect.gameObject.SetActive(value.isSelect);
            }
            // The two type checks are independent; data of neither type leaves the cell unchanged.
            if (this.mData is ItemStoreItemValue) {
                ItemStoreItemValue value2 = this.mData as ItemStoreItemValue;
                XmlEquip equip2 = XmlModel.Get<XmlEquip>(value2.item_id);
                this.mlblName.text = ColorConfig.QulityStr[equip2.quality_id] + equip2.item_name + "[-]";
                // The first gold icon is hidden and the value's gold price takes the
                // discounted-price position.
                this.mSprGold1.gameObject.SetActive(false);
                this.mSprGold2.transform.localPosition = new UnityEngine.Vector3(this.mSprGold1.transform.localPosition.x, this.mLblDiscountNum.transform.localPosition.y, 1f);
                this.mLblDiscountNum.text = value2.gold.ToString();
                this.mLblDiscountNum.transform.localPosition = new UnityEngine.Vector3(this.mSprGold2.transform.localPosition.x + this.mSprGold2.localSize.x + 5f, this.mLblDiscountNum.transform.localPosition.y, 1f);
                this.mItemItemRenderer.Data = "7," + value2.item_id + ",1";
                this.mIsSelect.gameObject.SetActive(value2.isSelect);
            }
        }
    }

    private void OnClickItem(UnityEngine.GameObject go) {
        if (this.eventHandler != null) {
            this.eventHandler("Select", this.mData);
        }
    }
}
