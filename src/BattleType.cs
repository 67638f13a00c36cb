/// <summary>
/// String identifiers for battle kinds. BattleModel sends its current one as battle_type, and the
/// popups compare against them.
/// </summary>
public class BattleType
{
	public const string BATTLE_NONE = "battlenone";
	public const string BATTLE_REPORT = "battlereport";
	public const string BATTLE_MAP = "battlemap";
	public const string BATTLE_PLACE = "placebattle";
	public const string BATTLE_FARM = "farmlangbattle";
	public const string BATTLE_BOSS = "worldboss";
	public const string BATTLE_FAMILY = "familyboss";
	public const string BATTLE_UNDERPALACE = "palacebattle";
}
