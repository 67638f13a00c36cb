/*
 * Opens the challenger popup from the UnderPalace module. Show sets the map id and handler, adds
 * the popup, calls InvalidNow and hides the City module; SetMapId and OnDestroy forward by name
 * through CallMethod.
 */
using UnityEngine;

/// <summary>
/// 校场战挑战者弹窗
/// </summary>
public class UnderBattlePopup : UIAutoCommitBehaviour {

    public EventHandler eventHandler;

    private void OnDestroy()
    {
        base.CallMethod("OnDestroy");
    }
    private void SetMapId(int value)
    {
        CallMethod("SetMapId", value);
    }

    public static void Show(int id, EventHandler handler)
    {
        GameObject prefab = AssetManager.LoadAtModule("UnderBattlePopup", "UnderPalace");
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        UnderBattlePopup mUnderBattlePopup = go.GetComponent<UnderBattlePopup>();
        // The map id is passed before the popup is added and committed.
        mUnderBattlePopup.SetMapId(id);
        mUnderBattlePopup.eventHandler = handler;
        PopupManager.AddPopup(go);
        mUnderBattlePopup.InvalidNow();
        ModuleManager.City.SetActive(false);
    }
}
