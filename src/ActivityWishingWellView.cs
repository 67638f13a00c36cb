/*
 * Script component keeping base Start; destruction calls CallMethod with "OnDestroy".
 */
using UnityEngine;

public class ActivityWishingWellView : Script
{
	protected override void Start ()
	{
		base.Start ();	
	}

	protected void OnDestroy ()
	{	
		CallMethod("OnDestroy");
	}
}
