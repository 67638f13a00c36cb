/*
 * Window whose destroy forwards OnDestroy by name through CallMethod.
 */
using UnityEngine;

public class FriendController:Window
{
	void OnDestroy()
	{
		CallMethod("OnDestroy");
	}


}
