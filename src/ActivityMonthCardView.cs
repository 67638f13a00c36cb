/*
 * Tab view built straight on TabView; destruction calls CallMethod with "OnDestroy".
 */
using UnityEngine;

public class ActivityMonthCardView : TabView{
	protected override void Start ()
	{
		base.Start();
	}
	
	protected override void OnDestroy ()
	{	
		CallMethod("OnDestroy");
	}
}
