/// <summary>
/// Fourteen string constants in one class, each value distinct within it. OPEN_GEM_SHOP has the
/// same value as TavernEventType.OPEN_GEM_SHOP, so comparing the strings cannot tell the two apart.
/// Being const, the values are inlined wherever they are referenced.
/// </summary>
public class SmithyEventType
{
	public const string OPEN_SMITHY_STRENGTHEN_VIEW = "openSmithyStrengthenView";
	public const string SHOW_EQUIPINFO = "showEquipInfo";
	public const string STRENG_SUEECSS = "strengSueecss";
	public const string STRENG_CD = "streng_cd";
	public const string UPDATE_STRENG_TIME = "updatestrengtime";
	public const string UPDATE_STRENG_GOLD = "updatestrengtimegold";

	public const string OPEN_SMITHY_COMPOSE_VIEW = "openSmithyComposeView";
	public const string SHOW_ENCHANT_REPLACE = "show_enchantreplace";
	public const string SHOW_ENCHANT_REPLACE_SUCCESS = "show_enchantreplacesuccess";
	public const string CHOICE_EQUIP = "Choice_equip";
	public const string CHOICE_GOD_ROCK = "Choice_god_rock";
	public const string COMPOSE_SUCCESS = "Compose_success";
	public const string UPDATA_STRINGTHEN = "Updata_stringthen";
	public const string OPEN_GEM_SHOP = "open_gem_shop";
}
