using UnityEngine;

/// <summary>
/// Smithy enchant controller.
/// </summary>
public class SmithyEnchantController : Controller 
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
