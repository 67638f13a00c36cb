/*
 * Popup for writing a mail to the family. Start binds localized labels, title and body inputs, and
 * the OK and cancel buttons. OK sends both texts through MailModel only when neither is empty, and
 * otherwise shows a hint while the popup stays open. Show creates or reuses the single instance,
 * and CommitData has nothing to render.
 */
using UnityEngine;

public class FamilyMailPopup : UIAutoCommitBehaviour
{
    private static FamilyMailPopup mInstance = null;

    #region UI variable
    private UILabel mLblTitle;
    private UILabel mLblMailTitle;
    private UILabel mLblTarget;
    private UILabel mLblMainTitle;
    private UILabel mLblCancel;
    private UILabel mLblOK;
    private UIInput mInputTitle;
    private UIInput mInputDesc;
    private UIButton mBtnCancel;
    private UIButton mBtnOK;

    #endregion

    #region Local variable
    /// <summary>
    /// Mail model fetched in Start and used only by OnClickOK to send the mail.
    /// </summary>
    private MailModel mMailModel;
    #endregion
    protected override void Start()
    {
        mMailModel = ModelManager.GetModel<MailModel>();
        mLblTitle = UnityHelper.GetLabel(transform, "Title");
        mLblMailTitle = UnityHelper.GetLabel(transform, "MailTitle");
        mLblTarget = UnityHelper.GetLabel(transform, "Target");
        mLblMainTitle = UnityHelper.GetLabel(transform, "MainTitle");
        mLblCancel = UnityHelper.GetLabel(transform, "Btn_cancel/Label");
        mLblOK = UnityHelper.GetLabel(transform, "Btn_OK/Label");
        mLblTitle.text = XmlModel.GetLanguage("family_mailTopTitle");
        mLblMailTitle.text = XmlModel.GetLanguage("family_mailTitle");
        mLblTarget.text = XmlModel.GetLanguage("family_mailTarget");
        mLblMainTitle.text = XmlModel.GetLanguage("family_mainTitle");
        mLblCancel.text = XmlModel.GetLanguage("family_cancel");
        mLblOK.text = XmlModel.GetLanguage("family_ok");
        mInputTitle = UnityHelper.Get<UIInput>(transform, "InputTitle");
        mInputDesc = UnityHelper.Get<UIInput>(transform, "InputDesc");
        mBtnCancel = UnityHelper.GetButton(transform, "Btn_cancel");
        mBtnOK = UnityHelper.GetButton(transform, "Btn_OK");
        EventDelegate.Add(mBtnCancel.onClick, OnClickClose);
        EventDelegate.Add(mBtnOK.onClick, OnClickOK);
        base.Start();
    }

    /// <summary>
    /// Cancel plays the button sound before closing, since Close itself plays none.
    /// </summary>
    private void OnClickClose()
    {
        AudioManager.PlayButtonSound();
        Close();
    }

    private void OnClickOK()
    {
        AudioManager.PlayButtonSound();
        // Both title and body must be non-empty; if either is empty, only the hint is shown.
        if (mInputTitle.value != string.Empty && mInputDesc.value != string.Empty)
        {
            mMailModel.ResquestGetFamilyEmail(mInputTitle.value, mInputDesc.value);
            // Hides through the static instance after the request is sent.
            Hide();
        }
        else
        {
            Alert.Show(XmlModel.GetLanguage("family_none_tips"),string.Empty);
        }
    }

    protected override void CommitData()
    {
    }
    #region PopupFunc
    private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, true, parent);
    }
    private void Close()
    {
        // Clearing the instance lets the next Show build a new popup.
        mInstance = null;
        PopupManager.RemovePopup(gameObject, true);
    }
    public static void Show(TypeEventHandler handler = null, Transform parent = null)
    {
        if (mInstance == null)
        {
            GameObject prefab = AssetManager.LoadAtModule("FamilyMailPopup", "Family");
            GameObject go = (GameObject)GameObject.Instantiate(prefab);
            mInstance = go.GetComponent<FamilyMailPopup>();
            mInstance.Open(parent);
        }
        // Reused or new, the popup gets an InvalidNow call; CommitData is empty, so this redraws
        // nothing.
        mInstance.InvalidNow();
    }
    public static void Hide()
    {
        if (mInstance != null)
        {
            mInstance.Close();
        }
    }
    protected void OnDestroy()
    {

    }
    #endregion
}
