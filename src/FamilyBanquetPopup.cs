/*
 * Keeps one shared popup that shows a FamilyBanquetValue: Show stores the data and calls
 * InvalidNow to refresh it. CommitData and OnDestroy forward by name through CallMethod, and Hide
 * passes "Close" to the live instance through Call.
 */
using UnityEngine;

public class FamilyBanquetPopup : UIAutoCommitBehaviour
{
    public static FamilyBanquetPopup mInstance = null;
    public FamilyBanquetValue mData;
    
    static public void Show(FamilyBanquetValue data, TypeEventHandler handler = null, Transform parent = null)
    {
        // The popup is built and registered with PopupManager only while mInstance is null; any
        // later Show reuses it and just replaces mData.
        if (mInstance == null)
        {
            GameObject prefab = AssetManager.LoadAtModule("FamilyBanquetPopup", "Family");
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            mInstance = go.GetComponent<FamilyBanquetPopup>();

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
