/*
 * Shows a team rank value in one shared Family-module popup, creating it on the first Show and
 * afterwards only swapping mData and calling InvalidNow. Hide does nothing when no instance
 * exists; otherwise Hide and the other lifecycle hooks forward by name through CallMethod.
 */
using UnityEngine;

public class FamilyTianxiaPopup : UIAutoCommitBehaviour
{
	public FamilyBattleTeamRankValue mData;
	
	public static FamilyTianxiaPopup mInstance = null;
	
	public static void Show(FamilyBattleTeamRankValue data,TypeEventHandler handler = null,Transform parent = null)
	{
		if(mInstance == null)
		{
			GameObject mTarget = AssetManager.LoadAtModule("FamilyTianxiaPopup","Family");
			GameObject obj = GameObject.Instantiate(mTarget) as GameObject;
			mInstance = obj.GetComponent<FamilyTianxiaPopup>();
			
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
