/*
 * Opens a shared store-purchase popup for one item. Refresh, close and teardown are all handed to
 * CallMethod by name; the class itself keeps only the item, the handler and the single instance.
 */
using UnityEngine;
using LitJson;

public class FamilyStoreBuyPopup : UIAutoCommitBehaviour {
	public TypeEventHandler eventHandler;
	public StoreValue mData;
	
	public static FamilyStoreBuyPopup mInstance = null;
	
	/// <summary>
	/// 打开
	/// </summary>
	public static void Show(StoreValue data,TypeEventHandler handler = null, Transform parent = null) {
		// Loads and adds the prefab only when no popup is open, then stores the new item and
		// handler and requests a refresh.
		if (mInstance == null) {
			var prefab = AssetManager.LoadAtModule("FamilyStoreBuyPopup", "Family");
			var go = Instantiate(prefab) as GameObject;
			mInstance = go.GetComponent<FamilyStoreBuyPopup>();
			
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
