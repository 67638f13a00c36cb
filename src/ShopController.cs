/// <summary>
/// Builds the shop window from four tabs, in order: limited-time discount, equipment, gems and
/// resources, each with a localized title, menu icon name and view prefab.
/// </summary>
public class ShopController : Window {
    protected override void InitView() {
        this.AddView(XmlModel.GetLanguage("shop_linitedtimetitle"), "menu_xianshizhekou", this.Load("ShopLimitedTimeDiscountView"), false, 0, false);
        this.AddView(XmlModel.GetLanguage("shop_equipmenttitle"), "menu_shangcheng", this.Load("ShopEquipmentView"), false, 0, false);
        this.AddView(XmlModel.GetLanguage("shop_gem_title"), "menu_gem", this.Load("ShopGemView"), false, 0, false);
        this.AddView(XmlModel.GetLanguage("shop_resources_title"), "menu_resources", this.Load("ShopResourcesView"), false, 0, false);
    }
}
