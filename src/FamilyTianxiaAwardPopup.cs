/*
 * Opens a shared popup for a family battle team award value. Its refresh, close and destroy steps
 * are passed to CallMethod by name, while this class keeps only the award data and the single
 * instance.
 */
using UnityEngine;
using LitJson;

public class FamilyTianxiaAwardPopup : UIAutoCommitBehaviour {
	public FamilyBattleTeamAwardValue mData;
	
	public static FamilyTianxiaAwardPopup mInstance = null;
	
	/// <summary>
	/// 打开
	/// </summary>
	public static void Show(FamilyBattleTeamAwardValue val = null, bool isTianxia = true,TypeEventHandler handler = null, Transform parent = null) {
		// The award value defaults to null, and whatever is passed, null included, is stored
		// before the refresh request.
		if (mInstance == null) {
			var prefab = AssetManager.LoadAtModule("FamilyTianxiaAwardPopup", "Family");
			var go = Instantiate(prefab) as GameObject;
			mInstance = go.GetComponent<FamilyTianxiaAwardPopup>();
			
			PopupManager.AddPopup(go,true,true,parent);
		}
		

		
		mInstance.mData = val;

		mInstance.InvalidNow();
	}
	/// <summary>
	/// 刷新界面
	/// </summary>
	protected override void CommitData() {
		CallMethod("CommitData",null);
	}
	/// <summary>
	/// 关闭
	/// </summary>
	public static void Hide() {
		if (mInstance != null) {
			mInstance.CallMethod("Close",null);
		}
	}

	/// <summary>
	/// 销毁时调用
	/// </summary>
	protected void OnDestroy() {
		CallMethod("OnDestroy",null);
	}
}
