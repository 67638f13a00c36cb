/*
 * Wires a quick-login popup with fast-start, Facebook and Google Play buttons plus a close button;
 * each of the three login buttons only closes the popup through OnClose.
 */
using UnityEngine;

public class FastLoginController : MonoBehaviour
{
	private UIButton mBtnFastStart;
	private UIButton mBtnFacebook;
	private UIButton mBtnGooglePlay;
	
	protected void Start ()
    {
        mBtnFastStart = UnityHelper.GetButton(this.transform, "btnFastStart");
        // Only the fast-start label is localized here; the Facebook and Google Play buttons get no
        // text from this code.
        UnityHelper.GetLabel(mBtnFastStart.transform, "Label").text = XmlModel.GetLanguage("login_faststart");
        EventDelegate.Add(mBtnFastStart.onClick, OnFastStart);

        mBtnFacebook = UnityHelper.GetButton(this.transform, "btnFacebook");
        EventDelegate.Add(mBtnFacebook.onClick, OnFacebook);

        mBtnGooglePlay = UnityHelper.GetButton(transform, "btnGooglePlay");
        EventDelegate.Add(mBtnGooglePlay.onClick, OnGooglePlay);

        UIButton btnClose = UnityHelper.GetButton(transform, "Background/btnClose");
        EventDelegate.Add(btnClose.onClick, OnClose);

    }

    private void OnFastStart()
    {
        OnClose();
    }

    private void OnFacebook()
    {
        OnClose();
    }

    private void OnGooglePlay()
    {
        OnClose();
    }

    private void OnClose()
    {
        // Passes false to RemovePopup, unlike the account and channel popups, which pass true.
        PopupManager.RemovePopup(this.gameObject, false);
    }

    public static void Show(Transform parent)
    {
        GameObject prefab = AssetManager.LoadAtModule("FastLoginWindow", "Login");
        GameObject go = Instantiate(prefab) as GameObject;
        PopupManager.AddPopup(go, true, true, parent);
    }

}
