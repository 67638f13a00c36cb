/*
 * Passes Unity's OnDestroy on to the script method of the same name.
 */
using UnityEngine;

public class MailFriendInfoController : Script 
{
	void OnDestroy()
	{
		CallMethod("OnDestroy");
	}
}
