/*
 * Keeps one shared popup that shows a FamilyApplyListValue: Show stores the data and calls
 * InvalidNow to refresh it. CommitData and OnDestroy forward by name through CallMethod, and Hide
 * passes "Close" to the live instance through Call.
 */
using UnityEngine;

public class FamilyApplyListPopup : UIAutoCommitBehaviour
{
    public static FamilyApplyListPopup mInstance = null;
    public FamilyApplyListValue mData;

    static public void Show(FamilyApplyListValue data, TypeEventHandler handler = null, Transform parent = null)
    {
        // Only the first Show loads the prefab from the "Family" module and registers it with
        // PopupManager; later calls reuse mInstance and only replace its data.
        if (mInstance == null)
        {
            GameObject prefab = AssetManager.LoadAtModule("FamilyApplyListPopup", "Family");
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            mInstance = go.GetComponent<FamilyApplyListPopup>();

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
