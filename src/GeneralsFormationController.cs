/*
 * Script whose single hook forwards OnDestroy by name via CallMethod.
 */
using UnityEngine;

public class GeneralsFormationController : Script
{
	void OnDestroy()
	{
		CallMethod("OnDestroy");
	}
}
