/*
 * Single shared popup that holds a TalchemyMulctListValue. Show instantiates it only when no
 * instance exists, then stores the data and invalidates it. CommitData, Hide and OnDestroy pass
 * their work on through the base CallMethod with a method name. Hide does nothing when no instance
 * exists.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class AlchemyRobPopup : UIAutoCommitBehaviour
{
    public static AlchemyRobPopup mInstance = null;
	public TalchemyMulctListValue mData;

	public static void Show(TalchemyMulctListValue data, TypeEventHandler handler = null, Transform parent = null)
	{
		if (AlchemyRobPopup.mInstance == null)
		{
			GameObject asset = AssetManager.LoadAtModule("AlchemyRobPopup", "Alchemy");
			GameObject popup = UnityEngine.Object.Instantiate(asset) as GameObject;
			AlchemyRobPopup.mInstance = popup.GetComponent<AlchemyRobPopup>();
			PopupManager.AddPopup(popup, true, true, parent);
		}
		// New data replaces the old one even if the popup is already open.
		AlchemyRobPopup.mInstance.mData = data;
		AlchemyRobPopup.mInstance.InvalidNow();
	}

	protected override void CommitData()
	{
		base.CallMethod("CommitData", null);
	}

	public static void Hide()
	{
		if (AlchemyRobPopup.mInstance != null)
		{
			AlchemyRobPopup.mInstance.CallMethod("Close", null);
		}
	}

	protected void OnDestroy()
	{
		base.CallMethod("OnDestroy", null);
	}
}
