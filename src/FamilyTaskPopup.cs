/*
 * Opens a shared family-task popup for one task value. The refresh, close and destroy steps are
 * forwarded by name through CallMethod, and only the task data is stored here.
 */
using UnityEngine;
using LitJson;

public class FamilyTaskPopup : UIAutoCommitBehaviour {
	public FamilyTaskValue mData;
	
	public static FamilyTaskPopup mInstance = null;
	
	/// <summary>
	/// 打开
	/// </summary>
	public static void Show(FamilyTaskValue data,TypeEventHandler handler = null, Transform parent = null) {
		// Builds the popup only if none is open, then stores the task and requests a refresh.
		if (mInstance == null) {
			var prefab = AssetManager.LoadAtModule("FamilyTaskPopup", "Family");
			var go = Instantiate(prefab) as GameObject;
			mInstance = go.GetComponent<FamilyTaskPopup>();
			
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
