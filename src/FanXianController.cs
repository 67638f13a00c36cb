/*
 * Window whose destroy forwards OnDestroy by name, then runs the base teardown.
 */
using UnityEngine;


public class FanXianController:Window
{

	void OnDestroy()
	{
		CallMethod("OnDestroy");
		base.OnDestroy();
	}

}
