/*
 * Keeps one shared popup for changing the family icon: Show stores the icon string and the family
 * level, then calls InvalidNow to refresh it. CommitData and OnDestroy forward by name through
 * CallMethod, and Hide passes "Close" to the live instance through Call.
 */
using System;
using UnityEngine;

public class FamilyChangeIconPopup : UIAutoCommitBehaviour
{
    public static FamilyChangeIconPopup mInstance = null;
    public string iconNum;
    public int FamilyLevel;

    static public void Show(string iconNumArr,int FamilyLevel, EventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            GameObject prefab = AssetManager.LoadAtModule("FamilyChangeIconPopup", "Family");
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            mInstance = go.GetComponent<FamilyChangeIconPopup>();

            PopupManager.AddPopup(go, true, true, parent);
        }
        // Both values are set on every Show, including one that reuses an open popup, so they
        // always match the latest call.
        mInstance.iconNum = iconNumArr;
        mInstance.FamilyLevel = FamilyLevel;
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
