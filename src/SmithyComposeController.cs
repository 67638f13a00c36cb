using UnityEngine;

/// <summary>
/// Smithy compose controller.
/// </summary>
public class SmithyComposeController : Controller 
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
