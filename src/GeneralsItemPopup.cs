/*
 * Opens the item picker prefab as a popup. Show stores the candidate list in mItemData, the items
 * already held in mHaveValue and the callback in eventHandler, then calls InvalidNow. CommitData
 * and onDestroy only forward, by method name, through CallMethod.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralsItemPopup : UIAutoCommitBehaviour
{
    private static GeneralsItemPopup mInstance = null;

    public List<ItemValue> mItemData;
    public List<ItemValue> mHaveValue;

    public EventHandler eventHandler;

    protected override void CommitData()
    {
        CallMethod("CommitData", null);
    }

    protected virtual void onDestroy()
    {
        CallMethod("OnDestroy", null);
    }

    public static void Show(List<ItemValue> curData, List<ItemValue> value, EventHandler handler,int palce)
    {
        GameObject source = AssetManager.LoadAtModule("GeneralsItemPopup", "Generals");
        GameObject o = (GameObject)Object.Instantiate(source);
        GeneralsItemPopup popup = o.GetComponent<GeneralsItemPopup>();
        PopupManager.AddPopup(o, true, true, null);
        popup.mItemData = value;
        popup.mHaveValue = curData;
        popup.eventHandler = handler;
        popup.InvalidNow();
    }
}
