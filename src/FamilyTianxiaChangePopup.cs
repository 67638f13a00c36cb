/*
 * Keeps one shared Family-module popup for a team member value. The first Show loads, instantiates
 * and registers it, while later calls reuse mInstance and only replace mData before InvalidNow.
 * CommitData, Hide and OnDestroy forward by name through CallMethod.
 */
using UnityEngine;

public class FamilyTianxiaChangePopup : UIAutoCommitBehaviour
{
	public FamilyBattleTeamMemberValue mData;
	public static FamilyTianxiaChangePopup mInstance = null;
	public static void Show(FamilyBattleTeamMemberValue val = null,TypeEventHandler handler = null,Transform parent = null)
	{
		if(mInstance == null)
		{
			GameObject mTarget = AssetManager.LoadAtModule("FamilyTianxiaChangePopup","Family");
			GameObject obj = GameObject.Instantiate(mTarget) as GameObject;
			mInstance = obj.GetComponent<FamilyTianxiaChangePopup>();
			
			// The parent argument is used only here, on first creation.
			PopupManager.AddPopup(obj,true,true,parent);
		}
		mInstance.mData = val;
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
