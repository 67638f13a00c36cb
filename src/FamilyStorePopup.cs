/*
 * Opens a shared family-store popup for one store value. Refresh, close and teardown are passed to
 * CallMethod by name; this class holds only the data, the handler and the single instance.
 */
using UnityEngine;
using LitJson;

public class FamilyStorePopup : UIAutoCommitBehaviour {
	public TypeEventHandler eventHandler;
	public FamilyStoreValue mData;
	
	public static FamilyStorePopup mInstance = null;
	
	/// <summary>
	/// 打开
	/// </summary>
	public static void Show(FamilyStoreValue data,TypeEventHandler handler = null, Transform parent = null) {
		// The prefab is loaded once per open popup; every call replaces the data and handler and
		// then requests a refresh.
		if (mInstance == null) {
			var prefab = AssetManager.LoadAtModule("FamilyStorePopup", "Family");
			var go = Instantiate(prefab) as GameObject;
			mInstance = go.GetComponent<FamilyStorePopup>();
			
			PopupManager.AddPopup(go,true,true,parent);
		}
		

		
		mInstance.mData = data;
		mInstance.eventHandler = handler;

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
