/*
 * Opens a single city-war apply-info popup held in a public static field, creating it only when
 * none exists and replacing its public data on every Show. CommitData and OnDestroy pass their own
 * names to CallMethod, and Hide passes "Close", so the display work sits behind those calls.
 */
using UnityEngine;

public class FamilyCityRedyPopup : UIAutoCommitBehaviour
{
    public static FamilyCityRedyPopup mInstance = null;
    public BattleCityApplyInfoListValue mData;

    /// <summary>
    /// Null data is accepted; it is stored and InvalidNow is still called.
    /// </summary>
    public static void Show(BattleCityApplyInfoListValue val = null,TypeEventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            var item = AssetManager.LoadAtModule("FamilyCityRedyPopup", "Family");
            var go = Instantiate(item) as GameObject;
            mInstance = go.GetComponent<FamilyCityRedyPopup>();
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
