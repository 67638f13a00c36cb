/*
 * Each Show instantiates a fresh Friend-module popup, registers it under the given parent, stores
 * the handler and calls InvalidNow; destroy forwards OnDestroy by name.
 */
using UnityEngine;

public class FriendViewPopup : UIAutoCommitBehaviour
{
	public EventHandler eventHandler;
	public static void Show(Transform parent,EventHandler handler)
	{
		GameObject mTarget = AssetManager.LoadAtModule("FriendViewPopup","Friend");
		GameObject obj = GameObject.Instantiate(mTarget) as GameObject;
		FriendViewPopup f = obj.GetComponent<FriendViewPopup>();
		PopupManager.AddPopup(obj,true,true,parent);
		f.eventHandler = handler;
		f.InvalidNow();
	}
	
	void OnDestroy()
	{
		CallMethod("OnDestroy");
	}
}
