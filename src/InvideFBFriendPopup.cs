/*
 * Opens the friend-invite popup and hands it the invite code, forwarding both the code and its own
 * destruction by method name through CallMethod. Show instantiates the prefab and registers it
 * with PopupManager before setting the code.
 */
using UnityEngine;

/// <summary>
/// FB好友邀请窗口
/// </summary>
public class InvideFBFriendPopup : UIAutoCommitBehaviour
{
    /// <summary>
    /// 展示View
    /// </summary>
    public static void Show(Transform parent, string code)
    {
        GameObject asset = AssetManager.LoadAtModule("InvideFBFriendPopup", "Setting/Part");
        GameObject center = GameObject.Instantiate(asset) as GameObject;
        InvideFBFriendPopup popup = center.GetComponent<InvideFBFriendPopup>();
        PopupManager.AddPopup(center, true, false, parent);
        popup.setInvideCode(code);
    }

    protected override void Start()
    {
        base.Start();
    }

    public void setInvideCode(string code)
    {
        CallMethod("setInvideCode", code);
    }

    void OnDestroy()
    {
        base.CallMethod("OnDestroy");
    }
}
