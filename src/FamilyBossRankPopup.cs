/*
 * Keeps one shared popup that shows a FamilyBossTopListValue: Show stores the data and calls
 * InvalidNow to refresh it. CommitData and OnDestroy forward by name through CallMethod, and Hide
 * passes "Close" to the live instance through Call.
 */
using UnityEngine;

public class FamilyBossRankPopup : UIAutoCommitBehaviour
{
    public static FamilyBossRankPopup mInstance = null;
    public FamilyBossTopListValue mData;

    static public void Show(FamilyBossTopListValue data, TypeEventHandler handler = null, Transform parent = null) 
    {
        // The prefab is loaded and registered with PopupManager only while mInstance is null; any
        // later Show just replaces mData.
        if (mInstance == null)
        {
            GameObject prefab = AssetManager.LoadAtModule("FamilyBossRankPopup", "Family");
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            mInstance = go.GetComponent<FamilyBossRankPopup>();

            PopupManager.AddPopup(go, true, true, parent);
        }

        mInstance.mData = data;
        mInstance.InvalidNow();
    }

    protected override void CommitData()
    {
        base.CallMethod("CommitData", null);
    }

    static public void Hide()
    {
        if (mInstance != null)
        {
            mInstance.Call("Close");
        }
    }

    protected void OnDestroy()
    {
        base.CallMethod("OnDestroy", null);
    }
}
