/*
 * Opens a shared popup listing the families that can fight for a temple. The refresh, close and
 * destroy steps go through CallMethod by name, and only the list value is stored here.
 */
using UnityEngine;
using LitJson;

public class FamilyTempleWarPopup : UIAutoCommitBehaviour {
	public FamilyTempleCanWarFamilyListValue mData;
	
	public static FamilyTempleWarPopup mInstance = null;
	
	/// <summary>
	/// 打开
	/// </summary>
	public static void Show(FamilyTempleCanWarFamilyListValue data,TypeEventHandler handler = null, Transform parent = null) {
		// Loads and adds the prefab only when no popup is open; every call then sets the list and
		// requests a refresh.
		if (mInstance == null) {
			var prefab = AssetManager.LoadAtModule("FamilyTempleWarPopup", "Family");
			var go = Instantiate(prefab) as GameObject;
			mInstance = go.GetComponent<FamilyTempleWarPopup>();
			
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
