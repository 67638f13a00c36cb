/// <summary>
/// Six string constants in one class, each value distinct. As const values they are compiled into
/// every referencing site, so a change needs those sites rebuilt.
/// </summary>
public class ShopEventType
{
	public const string OPEN_LIMITED_TIME_DISCOUNT_SHOP_VIEW = "Open_limit_time_discount_shop_view";

	public const string BUY_SUCCESS = "Buy_success";

	public const string OPEN_EQUIPMENT_SHOP_VIEW = "Open_equipment_shop_view";

	public const string OPEN_RESOURCES_VIEW = "Open_resources_view";

	public const string EQUIP_SHOP_BUY_NON_EXISTENT_EQUIP = "Equip_shop_buy_non_existent_equip";

	public const string LIMITED_SHOP_BUY_NON_EXISTENT_EQUIP = "Limited_shop_buy_non_existent_equip";
}
