/*
 * Each public method, and Start and OnDestroy, passes its own name, and any data, to CallMethod.
 */
using UnityEngine;

public class ExpeditionPopup : UIAutoCommitBehaviour 
{
	public TypeEventHandler Handler;

	public void buyTimesSuccess()
	{
		CallMethod("buyTimesSuccess");
	}

	public void SetData(NpcListValue data)
	{
		CallMethod("SetData", data);
	}

	public void SetBtnState()
	{
		CallMethod("SetBtnState");
	}

	protected override void Start()
	{
		CallMethod("Start");
	}

	protected void OnDestroy() 
	{
		CallMethod("OnDestroy");
	}
}
