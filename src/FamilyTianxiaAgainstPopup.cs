/*
 * Opens a shared popup for one Tianxia matchup value. Refresh, close and destroy are forwarded
 * through CallMethod by name, and the class holds only that value and its single instance.
 */
using UnityEngine;
using LitJson;

public class FamilyTianxiaAgainstPopup : UIAutoCommitBehaviour {
	public FamilyTianxiaAgainstData mData;
	
	public static FamilyTianxiaAgainstPopup mInstance = null;
	
	/// <summary>
	/// 打开
	/// </summary>
	public static void Show(FamilyTianxiaAgainstData data,TypeEventHandler handler = null, Transform parent = null) {
		// Builds the popup only if none is open, then stores the matchup data and requests a
		// refresh.
		if (mInstance == null) {
			var prefab = AssetManager.LoadAtModule("FamilyTianxiaAgainstPopup", "Family");
			var go = Instantiate(prefab) as GameObject;
			mInstance = go.GetComponent<FamilyTianxiaAgainstPopup>();
			
			PopupManager.AddPopup(go,true,true,parent);
		}
		

		
		mInstance.mData = data;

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
