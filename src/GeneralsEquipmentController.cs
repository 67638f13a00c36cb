/*
 * Script that only forwards its OnDestroy by name through CallMethod.
 */
using UnityEngine;

public class GeneralsEquipmentController : Script
{
	void OnDestroy()
	{
		CallMethod("OnDestroy");
	}
}
