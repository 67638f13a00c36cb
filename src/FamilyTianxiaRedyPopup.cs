/*
 * Shows one shared Family-module popup for a team member value and, only when that popup is first
 * created, may start a timer on FamilyModel. If isSendTianxiaMessage is set, the popup's
 * isSendMessage is set and StartSendingTime receives 30. Later Show calls reuse mInstance and only
 * replace mData before InvalidNow.
 */
using UnityEngine;

public class FamilyTianxiaRedyPopup : UIAutoCommitBehaviour
{
	public FamilyBattleTeamMemberValue mData;
	public bool isSendMessage;
	public bool isNeedAddTime;
	
	public static FamilyTianxiaRedyPopup mInstance = null;
	
		
	public static void Show(FamilyBattleTeamMemberValue val,TypeEventHandler handler = null,Transform parent = null)
	{
		if(mInstance == null)
		{
			GameObject mTarget = AssetManager.LoadAtModule("FamilyTianxiaRedyPopup","Family");
			GameObject obj = GameObject.Instantiate(mTarget) as GameObject;
			mInstance = obj.GetComponent<FamilyTianxiaRedyPopup>();
			
			mInstance.Open(parent);
			FamilyModel model = ModelManager.GetModel<FamilyModel>();
			if(model.isSendTianxiaMessage)
			{
				// The flag is consumed here, so the timer starts again only after the model sets
				// it anew.
				model.isSendTianxiaMessage = false;
				mInstance.isSendMessage = true;
				model.StartSendingTime(30);
			}
		}
		mInstance.mData = val;
		mInstance.InvalidNow();
	}
	
	private void Open(Transform parent = null)
	{
		isNeedAddTime = true;
		PopupManager.AddPopup(this.gameObject,true,true,parent);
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
