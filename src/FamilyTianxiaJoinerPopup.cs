/*
 * Shows one shared Family-module popup for a join value. The popup is created and registered only
 * while mInstance is null; every Show then replaces mData and calls InvalidNow, so repeated calls
 * refresh the same popup. Hide asks that instance to Close by name.
 */
using UnityEngine;

public class FamilyTianxiaJoinerPopup : UIAutoCommitBehaviour
{
	public FamilyBattleTeamJoinValue mData;
	
	public static FamilyTianxiaJoinerPopup mInstance = null;
	
	public static void Show(FamilyBattleTeamJoinValue data,TypeEventHandler handler = null,Transform parent = null)
	{
		if(mInstance == null)
		{
			GameObject mTarget = AssetManager.LoadAtModule("FamilyTianxiaJoinerPopup","Family");
			GameObject obj = GameObject.Instantiate(mTarget) as GameObject;
			mInstance = obj.GetComponent<FamilyTianxiaJoinerPopup>();
			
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
