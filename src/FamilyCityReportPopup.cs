/*
 * Opens a single city-war report popup held in a public static field, creating it only when none
 * exists and replacing its public data on every Show. CommitData and OnDestroy pass their own
 * names to CallMethod, and Hide passes "Close", so the report handling lives behind those calls.
 */
using UnityEngine;

public class FamilyCityReportPopup : UIAutoCommitBehaviour
{
    public static FamilyCityReportPopup mInstance = null;
    public BattleCityReportInfoListValue mData;

    public static void Show(BattleCityReportInfoListValue val = null,TypeEventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            var item = AssetManager.LoadAtModule("FamilyCityReportPopup", "Family");
            var go = Instantiate(item) as GameObject;
            mInstance = go.GetComponent<FamilyCityReportPopup>();
            PopupManager.AddPopup(go, true, true, parent);
        }
        mInstance.mData = val;
        mInstance.InvalidNow();
    }

    protected override void CommitData()
    {
        CallMethod("CommitData");
    }

    public static void Hide()
    {
        if (mInstance != null)
        {
            mInstance.CallMethod("Close");
        }
    }

    protected void OnDestroy()
    {
        CallMethod("OnDestroy");
    }
}
