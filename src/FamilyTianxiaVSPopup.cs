/*
 * Shows a team report value in one shared Family-module popup. The first Show builds and registers
 * it under the given parent, and later calls reuse it with new mData and InvalidNow. CommitData,
 * Hide and OnDestroy forward by name through CallMethod.
 */
using UnityEngine;

public class FamilyTianxiaVSPopup : UIAutoCommitBehaviour
{
	public FamilyBattleTeamReportValue mData;
	
	public static FamilyTianxiaVSPopup mInstance = null;
	
	public static void Show(FamilyBattleTeamReportValue data,TypeEventHandler handler = null,Transform parent = null)
	{
		if(mInstance == null)
		{
			GameObject mTarget = AssetManager.LoadAtModule("FamilyTianxiaVSPopup","Family");
			GameObject obj = GameObject.Instantiate(mTarget) as GameObject;
			mInstance = obj.GetComponent<FamilyTianxiaVSPopup>();
			
			PopupManager.AddPopup(obj,true,true,parent);
		}
		mInstance.mData = data;
		mInstance.InvalidNow();
	}
	
	protected override void CommitData()
	{
		base.CallMethod("CommitData",null);
	}
	
	public static void Hide()
	{
		if(mInstance != null)
		{
			mInstance.CallMethod("Close",null);
		}		
	}
	
	protected void OnDestroy()
	{
		base.CallMethod("OnDestroy",null);
	}
}
