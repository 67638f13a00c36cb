/*
 * Opens the hero view prefab as a popup and passes its data, by method name, through CallMethod.
 * Show hands over the hero value and its items, sets the fire flag and event handler, then calls
 * InvalidNow. When a parent is given, the popup is moved to local position (-100, 40, 0).
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralsHeroPopup : UIAutoCommitBehaviour
{
    public bool isShowFire = false;

    public EventHandler eventHandler;

    protected override void CommitData()
    {
        CallMethod("CommitData", null);
    }

    private void HeroData(GeneralsItemValue value)
    {
        CallMethod("HeroData", value);
    }

    private void SetCurHeroItem(List<ItemValue> value)
    {
        CallMethod("SetCurHeroItem", value);
    }

    public static void Show(List<ItemValue> curValue, GeneralsItemValue heroValue, Transform parent = null, bool isShowFire = true, EventHandler handler = null)
    {
        GameObject source = AssetManager.LoadAtModule("GeneralsHeroView", "Generals");
        GameObject o = (GameObject)Object.Instantiate(source);
        GeneralsHeroPopup popup = o.GetComponent<GeneralsHeroPopup>();
        PopupManager.AddPopup(o, true, true, parent);
        if (parent != null)
        {
            popup.transform.localPosition = new Vector3(-100,40,0);
        }
        popup.HeroData(heroValue);
        popup.SetCurHeroItem(curValue);
        popup.isShowFire = isShowFire;
        popup.eventHandler = handler;
        // Runs after all fields are set, so the next commit sees the new data.
        popup.InvalidNow();
    }
}
