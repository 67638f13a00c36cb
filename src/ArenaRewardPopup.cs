/*
 * Loads the arena reward prefab, instantiates it, adds it as a popup and forces an immediate
 * refresh through InvalidNow.
 */
using UnityEngine;

public class ArenaRewardPopup : UIAutoCommitBehaviour
{

    public static void Show(Transform parent = null)
    {
        // 加载自身
        GameObject tmpObject = AssetManager.LoadAtModule("ArenaRewardPopup", "Arena");

        GameObject tmpObject1 = Instantiate(tmpObject) as GameObject;

        ArenaRewardPopup tmpPopup = tmpObject1.GetComponent<ArenaRewardPopup>();

        PopupManager.AddPopup(tmpObject1, true, false, parent);

        tmpPopup.InvalidNow();
    }
}
