/*
 * Opens the treasury popup from the Treasury module and hides the City module while it shows;
 * Start clears mIsCorss before the base setup runs.
 */
using UnityEngine;

public class TreasuryView : Controller
{
    protected override void OnDestroy()
    {
        base.CallMethod("OnDestroy");
    }

    protected override void Start()
    {
        mIsCorss = false;
        base.Start();
    }

    public static void Show()
    {
        GameObject go = (GameObject)GameObject.Instantiate(AssetManager.LoadAtModule("TreasuryView", "Treasury"));
        PopupManager.AddPopup(go);
        ModuleManager.City.SetActive(false);
    }
}
