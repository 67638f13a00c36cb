
/// <summary>
/// 武将技能界面
/// </summary>
public class GeneralsSkillController : Script
{
	/// <summary>
	/// Forwards destruction to the script side so it can release its own state.
	/// </summary>
	private void OnDestroy()
	{
		CallMethod("OnDestroy");
	}
}
