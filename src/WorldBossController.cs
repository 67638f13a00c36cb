/// <summary>
/// Passes its destroy event on through the base CallMethod under the name OnDestroy.
/// </summary>
public class WorldBossController : Controller
{
	protected override void OnDestroy()
	{
		base.CallMethod("OnDestroy", null);
	}
}
