/*
 * Show loads and clones the exchange popup and adds it under the optional parent. It then calls
 * InitLight and runs "Start" by name through CallMethod.
 */
using UnityEngine;

public partial class TavernExchangePopup : UIAutoCommitBehaviour
{
    public static void Show(Transform parent = null)
    {
        GameObject a = AssetManager.LoadAtModule("TavernExchangePopup", "Tavern");
        GameObject b = GameObject.Instantiate(a) as GameObject;
        var c = b.GetComponent<TavernExchangePopup>();
        PopupManager.AddPopup(b, true, false, parent);
        c.InitLight();
        c.CallMethod("Start", null);
    }
}
