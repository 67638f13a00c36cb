/// <summary>
/// Six distinct string constants. Each value is its constant's name in camel case, starting with a
/// lowercase letter.
/// </summary>
public class WorldBossEventType
{
	public const string OPEN_WORLDBOSS = "openWorldBoss";
	public const string OPEN_WORLDBOSS_RANK = "openWorldBossRank";
	public const string SHOW_WORLDBOSS_HURT = "showWorldBossHurt";
	public const string RESET_WORLDBOSS_TIME = "resetWorldBossTime";
	public const string SHOW_WORLDBOSS_END = "showWorldBossEnd";
	public const string BUY_WORLDBOSS_LIVE = "buyWorldBossLive";
}
