/*
 * Only forwards OnDestroy to the base CallMethod with a null argument.
 */
using UnityEngine;

public class FamilyTechController : Script
{
	public FamilyTechController() : base() {}

	protected void OnDestroy()
	{
		base.CallMethod("OnDestroy", (object)null);
	}
}
