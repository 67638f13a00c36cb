/*
 * A singleton sweep popup for one NpcListValue. Show creates it and adds it to PopupManager once,
 * and every call then replaces the handler and data and calls InvalidNow. CommitData, OnDestroy
 * and closing are passed by name to CallMethod.
 */
using UnityEngine;

public class ExpeditionSweepPopup : UIAutoCommitBehaviour
{
    public static ExpeditionSweepPopup mInstance = null;

    public NpcListValue mData;
    public EventHandler eventHandler;
    protected void OnDestroy()
    {
        CallMethod("OnDestroy");
    }

    public static void Show(NpcListValue data, EventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            GameObject train = AssetManager.LoadAtModule("ExpeditionSweepPopup", "Expedition");
            GameObject obj = Instantiate(train) as GameObject;
            mInstance = obj.GetComponent<ExpeditionSweepPopup>();
            PopupManager.AddPopup(obj, true, true, parent);
        }
          mInstance.eventHandler = handler;
          mInstance.mData = data;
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
}
