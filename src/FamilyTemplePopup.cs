/*
 * Opens a shared temple popup for one temple value. Its refresh, close and destroy steps are
 * forwarded by name through CallMethod, and only the temple data is kept here.
 */
using UnityEngine;
using LitJson;

public class FamilyTemplePopup : UIAutoCommitBehaviour {
	public TempleValue mData;
	
	public static FamilyTemplePopup mInstance = null;
	
	/// <summary>
	/// 打开
	/// </summary>
	public static void Show(TempleValue data,TypeEventHandler handler = null, Transform parent = null) {
		// Loads the prefab only when no popup is open, then stores the temple data and requests a
		// refresh.
		if (mInstance == null) {
			var prefab = AssetManager.LoadAtModule("FamilyTemplePopup", "Family");
			var go = Instantiate(prefab) as GameObject;
			mInstance = go.GetComponent<FamilyTemplePopup>();
			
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
