/*
 * Script whose destroy forwards OnDestroy by name through CallMethod.
 */
using UnityEngine;

public class GeneralsCultureController : Script
{
	void OnDestroy()
	{
		CallMethod("OnDestroy");
	}

}
