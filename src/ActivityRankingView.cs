/*
 * Activity tab view that caches its tab data as ActTabData, null for any other type, before base
 * Start runs.
 */
using UnityEngine;

public class ActivityRankingView : ActivityCommonView {
	public ActTabData tabData=null;
	protected override void Start ()
	{
		tabData=mTabData as ActTabData;
		base.Start();
	}

	protected override void OnDestroy ()
	{	
		CallMethod("OnDestroy");
	}
}
