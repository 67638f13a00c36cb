/*
 * Opens a shared temple-ranking popup for one ranking value. Refresh, close and destroy are all
 * forwarded by name through CallMethod; this class only holds the data and the single instance.
 */
using UnityEngine;
using LitJson;

public class FamilyTempleRankPopup : UIAutoCommitBehaviour {
	public FamilyRankingValue mData;
	
	public static FamilyTempleRankPopup mInstance = null;
	
	/// <summary>
	/// 打开
	/// </summary>
	public static void Show(FamilyRankingValue data,TypeEventHandler handler = null, Transform parent = null) {
		// Creates the popup once, then replaces the ranking data and requests a refresh on every
		// call.
		if (mInstance == null) {
			var prefab = AssetManager.LoadAtModule("FamilyTempleRankPopup", "Family");
			var go = Instantiate(prefab) as GameObject;
			mInstance = go.GetComponent<FamilyTempleRankPopup>();
			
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
