/*
 * A singleton popup that holds only an id and passes its CommitData and OnDestroy work to
 * CallMethod by name. Show creates and registers the instance once, then sets id and calls
 * InvalidNow. Close zeroes id and clears mInstance before removing the popup from PopupManager.
 */
using UnityEngine;

public class ExpeditionFormationPopup : UIAutoCommitBehaviour
{
    public static ExpeditionFormationPopup mInstance = null;

    public int id;

	protected void OnDestroy()
    {
        CallMethod("OnDestroy");
    }

    public static void Show(int id, EventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            GameObject formation = AssetManager.LoadAtModule("ExpeditionFormationPopup", "Expedition");
            GameObject obj = Instantiate(formation) as GameObject;
            mInstance = obj.GetComponent<ExpeditionFormationPopup>();
            mInstance.Open(parent);
        }

        mInstance.id = id;
        mInstance.InvalidNow();
    }

    protected override void CommitData()
    {
        CallMethod("CommitData");
    }

	private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, true, parent);
    }

    public void Close()
    {
        id = 0;
        mInstance = null;
        PopupManager.RemovePopup(gameObject);
    }

    public static void Hide()
    {
        if (mInstance != null)
        {
            mInstance.Close();
        }
    }
    /// <summary>
    /// Does nothing when no popup is open, whereas Show would create one.
    /// </summary>
    public static void Reset(int value)
    {
        if (mInstance != null)
        {
            mInstance.id = value;
            mInstance.InvalidNow();
        }
    }
}
