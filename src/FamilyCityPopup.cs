/*
 * Opens the family city popup as a single instance held in a public static field, and stores an
 * untyped data object on it. CommitData and OnDestroy pass their own names to CallMethod, and Hide
 * passes "Close", so this class fills no labels itself.
 */
using System;
using UnityEngine;

public class FamilyCityPopup : UIAutoCommitBehaviour
{
    public static FamilyCityPopup mInstance = null;
    public System.Object mData;

    public static void Show(System.Object val ,TypeEventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            var item = AssetManager.LoadAtModule("FamilyCityPopup", "Family");
            var go = Instantiate(item) as GameObject;
            mInstance = go.GetComponent<FamilyCityPopup>();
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
