/*
 * Activity tab view that exposes its tab data through TabData(); destruction calls CallMethod with
 * "OnDestroy".
 */
using UnityEngine;

public class ActivityDescView : ActivityCommonView {

	public TabData TabData(){
		return mTabData;
	}

	protected override void Start ()
	{
		base.Start();
	}

	protected override void OnDestroy ()
	{	
		CallMethod("OnDestroy");
	}
}
