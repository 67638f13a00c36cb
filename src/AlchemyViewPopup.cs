/*
 * Single shared popup keyed by an integer status that defaults to 1. Show creates it once, adds it
 * through PopupManager, then sets status and invalidates. CommitData, Close and OnDestroy go
 * through the base CallMethod by name. Hide acts only while an instance exists.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class AlchemyViewPopup : UIAutoCommitBehaviour
{
	public static AlchemyViewPopup mInstance = null;
	public int status;

	public static void Show(int status = 1, TypeEventHandler handler = null, Transform parent = null)
	{
		if (AlchemyViewPopup.mInstance == null)
		{
			GameObject asset = AssetManager.LoadAtModule("AlchemyViewPopup", "Alchemy");
			GameObject popup = UnityEngine.Object.Instantiate(asset) as GameObject;
			AlchemyViewPopup.mInstance = popup.GetComponent<AlchemyViewPopup>();
			PopupManager.AddPopup(popup, true, true, parent);
		}
		// A repeat Show only updates the status on the existing popup.
		AlchemyViewPopup.mInstance.status = status;
		AlchemyViewPopup.mInstance.InvalidNow();
	}

	protected override void CommitData()
	{
		base.CallMethod("CommitData", null);
	}

	public static void Hide()
	{
		if (AlchemyViewPopup.mInstance != null)
		{
			AlchemyViewPopup.mInstance.CallMethod("Close", null);
		}
	}

	protected void OnDestroy()
	{
		base.CallMethod("OnDestroy", null);
	}
}
