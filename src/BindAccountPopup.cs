/*
 * Opens the account-binding popup and passes its state and teardown on by method name through
 * CallMethod. Show must be used to open it: it instantiates the prefab, registers it with
 * PopupManager, and only then passes the bind state.
 */
using UnityEngine;

/// <summary>
/// 绑定账户View
/// </summary>
public class BindAccountPopup : UIAutoCommitBehaviour
{
    /// <summary>
    /// 展示View
    /// </summary>
    public static void Show(Transform parent, int bindState)
    {
        GameObject go = AssetManager.LoadAtModule("BindAccountPopup", "Setting/Part");
        GameObject center = GameObject.Instantiate(go) as GameObject;
        BindAccountPopup bindView = center.GetComponent<BindAccountPopup>();
        PopupManager.AddPopup(center, true, false, parent);
        bindView.SetView(bindState);
    }
    protected override void Start()
    {
        base.Start();
    }

    public void SetView(int bindState)
    {
        CallMethod("SetView", bindState);
    }

    void OnDestroy()
    {
        base.CallMethod("OnDestroy");
    }
}
