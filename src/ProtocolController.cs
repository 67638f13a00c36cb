/*
 * Shows the user agreement popup. Show loads the prefab from the Login module, instantiates it and
 * adds it as a popup, while Start fills in the localized texts and wires the button. Pressing the
 * button raises ContinueGame on the LoginModel, which LoginController handles by recording the
 * acceptance and logging in, and then removes the popup.
 */
using UnityEngine;

/// <summary>
/// 协议窗口
/// </summary>
public class ProtocolController : MonoBehaviour
{
	private UILabel mLbTitle;
	private UILabel mLbProtocol;
	private UILabel mLbAgree;
    
	private LoginModel mModel;

	void Start()
	{
		mLbTitle = UnityHelper.GetLabel(transform, "Title/Label");
		mLbTitle.text = XmlModel.GetLanguage("login_userprotocol");

		mLbProtocol = UnityHelper.GetLabel(transform, "ScrollView/Label");
		mLbProtocol.text = XmlModel.GetLanguage("login_protocol");

		mModel = ModelManager.GetModel<LoginModel>();
		UIButton mBtnContinue = UnityHelper.GetButton(transform, "Button");
		EventDelegate.Add(mBtnContinue.onClick, OnContinue);

		mLbAgree = UnityHelper.GetLabel(mBtnContinue, "Label");
		mLbAgree.text = XmlModel.GetLanguage("login_agree");
	}

	private void OnContinue()
	{
		mModel.NotifyAnObserver("ContinueGame", null);
		PopupManager.RemovePopup(gameObject, true);
	}

	public static void Show(Transform parent)
	{
		GameObject source = AssetManager.LoadAtModule("ProtocolWindow", "Login");
		GameObject go = (GameObject)Instantiate(source);
		PopupManager.AddPopup(go, true, true, parent);
	}
}
