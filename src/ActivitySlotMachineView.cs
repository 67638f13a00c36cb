/*
 * Tab view holding a public UIPanel array; destruction calls CallMethod with "OnDestroy".
 */
using UnityEngine;

public class ActivitySlotMachineView : TabView
{
    public UIPanel[] slotPanels;
	
	protected void OnDestroy ()
	{
		CallMethod("OnDestroy");
	}

}
