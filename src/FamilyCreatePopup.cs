/*
 * A text-input popup for creating a family. When the label equals the family_changeDescTips text,
 * a different prefab is loaded for changing a description instead. Show stores the label, a create
 * flag and a callback. CommitData then puts the label into the description and, when creating,
 * shows the creation cost. OK passes non-empty input to the callback and hides the popup, while
 * Cancel only hides it. Close resets all of this state and the static instance.
 */
using UnityEngine;

public class FamilyCreatePopup : UIAutoCommitBehaviour
{
    private static FamilyCreatePopup mInstance = null;
    /// <summary>
    /// Name parts joined by OnClickRandom: one entry from FAMILY_NAME followed by one from
    /// MALE_NAME.
    /// </summary>
    private static string[] FAMILY_NAME = new string[] { };
    private static string[] MALE_NAME = new string[] { };

#region Data
    private EventHandler eventHandler;
    private string strLabel;
#endregion

#region UI variable
    private UILabel mLblTitle;
    private UILabel mLblDesc;
    private UILabel mLblCost;
    private UIInput mInput;
    private UIButton mBtnOK;
    private UIButton mBtnCancel;
    private UILabel mLblOK;
    private UILabel mLblCancel;
    private UIButton mBtnRandomName;
#endregion

#region Local variable
    /// <summary>
    /// Set by Show; when true, CommitData hides the random-name button and shows the creation cost
    /// text.
    /// </summary>
    private bool isCreateFamily = false;
#endregion
    protected override void Start()
    {
        mInput = UnityHelper.Get<UIInput>(transform, "Input");
        mBtnOK = UnityHelper.GetButton(transform, "BtnOK");
        mBtnCancel = UnityHelper.GetButton(transform, "BtnCancel");
        mBtnRandomName = UnityHelper.GetButton(transform, "Btn_random");
        // The random-name button starts hidden.
        mBtnRandomName.gameObject.SetActive(false);
        
        mLblTitle = UnityHelper.GetLabel(transform, "Title");
        mLblDesc = UnityHelper.GetLabel(transform, "LblDesc");
        mLblCost = UnityHelper.GetLabel(transform, "LblCost");
        mLblOK = UnityHelper.GetLabel(transform, "BtnOK/Label");
        mLblCancel = UnityHelper.GetLabel(transform, "BtnCancel/Label");

        mLblTitle.text = XmlModel.GetLanguage("family_hint");
        mLblOK.text = XmlModel.GetLanguage("family_ok");
        mLblCancel.text = XmlModel.GetLanguage("family_cancel");

        EventDelegate.Add(mBtnOK.onClick, OnClickOK);
        EventDelegate.Add(mBtnCancel.onClick, OnClickCancel);
        EventDelegate.Add(mBtnRandomName.onClick, OnClickRandom);
        base.Start();
    }

    protected override void CommitData()
    {
        // An empty label leaves whatever description text the prefab already shows.
        if (strLabel != string.Empty)
        {
            mLblDesc.text = strLabel;
        }
        if (isCreateFamily)
        {
            mBtnRandomName.gameObject.SetActive(false);
            mLblCost.text = XmlModel.GetLanguage("family_create_cost");
        }
    }
#region PopupFunc
    private void Open(Transform parent = null)
    {
        PopupManager.AddPopup(gameObject, true, true, parent);
    }
    private void Close()
    {
        // Clears the callback, label and flag so nothing carries into the next Show.
        eventHandler = null;
        strLabel = string.Empty;
        isCreateFamily = false;
        mInstance = null;
        PopupManager.RemovePopup(gameObject, true);
    }
    public static void Show(string label, EventHandler handler = null, Transform parent = null,bool isCreateFamily = false)
    {
        if (mInstance == null)
        {
            // The prefab is chosen only when a new instance is created, by comparing the label
            // with the localized text. A reused instance keeps the prefab it was first built with.
            if (label == XmlModel.GetLanguage("family_changeDescTips"))
            {
                GameObject go = (GameObject)GameObject.Instantiate(AssetManager.LoadAtModule("FamilyChangeDescPopup", "Family"));
                mInstance = go.GetComponent<FamilyCreatePopup>();
            }
            else
            {
                GameObject go = (GameObject)GameObject.Instantiate(AssetManager.LoadAtModule("FamilyCreatePopup", "Family"));
                mInstance = go.GetComponent<FamilyCreatePopup>();
            }
            mInstance.Open(parent);
        }
        mInstance.isCreateFamily = isCreateFamily;
        mInstance.strLabel = label;
        mInstance.eventHandler = handler;                
        mInstance.InvalidNow();
    }

    private void OnClickOK()
    {
        AudioManager.PlayButtonSound();
        // Empty input shows a hint and keeps the popup open. Otherwise the callback, if any,
        // receives the text before the popup hides.
        if (mInput.value == string.Empty)
        {
            Alert.Show(XmlModel.GetLanguage("family_none_tips"), string.Empty);
        }
        else
        {
            if (eventHandler != null)
            {
                eventHandler(mInput.value);
            }
            Hide();
        }
    }

    private void OnClickRandom()
    {
        AudioManager.PlayButtonSound();
        // Each index is drawn by NGUITools.RandomRange over 0 to Length - 1.
        int fFirst = NGUITools.RandomRange(0, FAMILY_NAME.Length - 1);
        int fLast = NGUITools.RandomRange(0, MALE_NAME.Length - 1);
        mInput.value = FAMILY_NAME[fFirst] + MALE_NAME[fLast];
    }

    private void OnClickCancel()
    {
        AudioManager.PlayButtonSound();
        Hide();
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
