using UnityEngine;

/// <summary>
/// Shop resources controller.
/// </summary>
public class ShopResourcesController : Controller 
{	

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
		// Forwards destruction to the bound view logic and does not call the base OnDestroy.
		CallMethod("OnDestroy");
	}
}
