/*
 * Keeps one shared popup that takes no data: Show only builds it when needed and calls InvalidNow.
 * CommitData and OnDestroy forward by name through CallMethod, and Hide passes "Close" to the live
 * instance through Call.
 */
using UnityEngine;

public class FamilyBossAwardPopup : UIAutoCommitBehaviour
{
    public static FamilyBossAwardPopup mInstance = null;

    
    static public void Show(Transform parent = null)
    {
        // The prefab is loaded and registered with PopupManager only on the first Show; later
        // calls reuse mInstance.
        if (mInstance == null)
        {
            GameObject prefab = AssetManager.LoadAtModule("FamilyBossAwardPopup", "Family");
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            mInstance = go.GetComponent<FamilyBossAwardPopup>();

            PopupManager.AddPopup(go, true, true, parent);
        }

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
