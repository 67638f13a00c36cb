/// <summary>
/// Seven string constants in one class. OPEN_GEM_SHOP has the same value as
/// SmithyEventType.OPEN_GEM_SHOP, so the two compare equal.
/// </summary>
public class TavernEventType
{
	public const string UPDATE_CRYSTAL_VIEW = "Update_crystal_view";

	public const string ACTIVATION_CRYSTAL = "Activation_crystal";

	public const string EXCHANGE_SUCCESS = "Exchange_success";

	public const string HERO_CONTROLLER = "HeroController";

	public const string SHOW_HARVEST = "Show_harvest";

	public const string OPEN_SHOP = "open_shop";

	public const string OPEN_GEM_SHOP = "open_gem_shop";
}
