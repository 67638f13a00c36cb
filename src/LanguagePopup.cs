/*
 * Lists every language in the XmlLangue table and marks the active one. Picking another language
 * asks for confirmation. On confirm, the new ID is saved to PlayerPrefs and GameManager returns to
 * the login flow. The chosen ID is kept in a field between the click handler and the alert
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguagePopup : MonoBehaviour
{
    /// <summary>
    /// Set by OnSelectLanguage and read by ConfirmSelect after the user answers the alert.
    /// </summary>
    private string mSelectLanguageID;

    protected void Start()
    {
        XmlLangue curLanguage = XmlModel.Get<XmlLangue>(Config.Language);
        if(curLanguage != null)
        {
            UILabel lbTitle = UnityHelper.GetLabel(transform, "lbTitle");
            lbTitle.text = curLanguage.title;
        }

        UIListLayoutTiled list = UnityHelper.Get<UIListLayoutTiled>(transform, "languageItemView/ScrollView/ListContent");
        list.ItemRenderer = AssetManager.LoadAtModule("LanguageItemRender", "Login");
        list.EventHandler = OnSelectLanguage;
        
        ListCollection dps = new ListCollection();
        List<XmlLangue> allLanguage = XmlModel.GetAll<XmlLangue>();
        foreach(var xmlLangue in allLanguage)
        {
            // An entry is marked current only when the configured language was found and has the
            // same id.
            LanguageValue languageValue = new LanguageValue(xmlLangue, curLanguage != null && curLanguage.id == xmlLangue.id);
            dps.Add(languageValue);
        }

        list.DataProvider = dps;
        list.InvalidAnimateNow(1);
    }

    private void OnSelectLanguage(string type,object data)
    {
        AudioManager.PlayButtonSound();
        // The data is read as an XmlLangue; picking the language already in Config.Language only
        // shows a notice, any other asks Yes or No with ConfirmSelect as the callback.
        mSelectLanguageID = (data as XmlLangue).id;
        if(mSelectLanguageID == Config.Language)
        {
            Alert.Show(XmlModel.GetLanguage("login_used"), XmlModel.GetLanguage("com_tips"), Alert.YES);
        }else
        {
            Alert.Show(XmlModel.GetLanguage("login_change_language"), XmlModel.GetLanguage("com_tips"), Alert.YES | Alert.NO, null, ConfirmSelect);
        }
    }

    private void ConfirmSelect(uint detail)
    {
        // A detail of 1 is the confirming answer; the popup closes first, then the ID is stored
        // under the Language key that LoadController reads at startup, and the game returns to
        // login.
        if(detail == 1)
        {
            OnClose();
            PlayerPrefs.SetString("Language", mSelectLanguageID);
            PlayerPrefs.Save();
            GameManager.GetInstance().RetrunLogin();
        }
    }

    public void OnClose()
    {
        AudioManager.PlayCloseSound();
        PopupManager.RemovePopup(this.gameObject);
    }

    public static void Show()
    {
        Object obj = AssetManager.LoadAtModule("LanguagePopup", "Login");
        // A missing prefab makes Show do nothing.
        if (null == obj)
            return;

        GameObject prefab = obj as GameObject;
        GameObject go = Instantiate(prefab) as GameObject;
        PopupManager.AddPopup(go, true, false, null);
    }

}
