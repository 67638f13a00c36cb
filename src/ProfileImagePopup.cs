/*
 * Lets the player pick a new avatar from a tiled list of hero ids and save it. Start sets
 * localized labels, shows the current avatar as sprite "h" plus avatarID, and fills the list with
 * the id of each hero below boundary. Picking an item stores its id in mID and previews it. Saving
 * checks mID, asks for confirmation, and on YES sends the change through CityModel and removes the
 * popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProfileImagePopup : MonoBehaviour
{
    /// <summary>
    /// Hero ids at or above this value are left out of the selectable list.
    /// </summary>
    private const int boundary = 11000046;

    /// <summary>
    /// Stays 0 until an item is picked. OnSaveImg treats 0 as "nothing selected".
    /// </summary>
    private int mID;
    private UISprite mImage;

    protected void Start()
    {
        UIButton btnSave = UnityHelper.GetButton(transform, "currentView/btnSave");
        EventDelegate.Add(btnSave.onClick, OnSaveImg);

        UILabel lbTitle = UnityHelper.GetLabel(transform, "lbTitle");
        lbTitle.text = XmlModel.GetLanguage("town_changeimg");
        UILabel lbSelectTitle = UnityHelper.GetLabel(transform, "selectView/title/Label");
        lbSelectTitle.text = XmlModel.GetLanguage("town_selectimg");
        UILabel lbCurrentTitle = UnityHelper.GetLabel(transform, "currentView/title/Label");
        lbCurrentTitle.text = XmlModel.GetLanguage("town_currentimg");
        UILabel lbSave = UnityHelper.GetLabel(transform, "currentView/btnSave/Label");
        lbSave.text = XmlModel.GetLanguage("family_save");

        mImage = UnityHelper.GetSprite(transform, "currentView/ProfileImage/image");
        var model = ModelManager.GetModel<GlobalModel>();
        mImage.spriteName = "h" + model.User.avatarID;

        UIListLayoutTiled layout = UnityHelper.Get<UIListLayoutTiled>(transform, "selectView/ScrollView/ListContent");
        layout.ItemRenderer = AssetManager.LoadAtModule("ProfileImageItemRender", "Town");
        layout.EventHandler = OnSelectImg;
        ListCollection list = new ListCollection();
		List<XmlHero> heros = XmlModel.GetAll<XmlHero>();
        foreach (XmlHero hero in heros)
        {
            if (hero.id >= boundary)
                continue;
            list.Add(hero.id);
        }
        layout.DataProvider = list;
        layout.InvalidAnimateNow(1);
    }

    private void OnSelectImg(string type, object data)
    {
        AudioManager.PlayButtonSound();
        // data is the boxed int id sent by the item renderer's "Select" event, so the cast must
        // match that type.
        mID = (int)data;
        mImage.spriteName = "h" + mID;
    }

    private void OnSaveImg()
    {
        AudioManager.PlayButtonSound();
        // Checks run in order: no selection, then same as the current avatar. Only a new,
        // different id reaches the confirmation alert.
        if (mID == 0)
        {
            LabelAlert.Show(XmlModel.GetLanguage("town_selecttip"));
        }
        else if (ModelManager.GetModel<GlobalModel>().User.avatarID == mID)
        {
            LabelAlert.Show(XmlModel.GetLanguage("town_changeimgsame"));
        }
        else
        {
            // A headchange of 0 picks the first tip key; any other value picks the second.
            bool free = ModelManager.GetModel<GlobalModel>().User.headchange == 0;
            string tip = XmlModel.GetLanguage(free ? "town_changeimgtip1" : "town_changeimgtip2");
            // The callback acts only on Alert.YES; any other answer leaves the popup open with the
            // selection kept.
            Alert.Show(tip, string.Empty, 3u, null, (uint detail) =>
            {
                if (detail == Alert.YES)
                {
                    ModelManager.GetModel<CityModel>().RequsetChangeHead(mID);
                    PopupManager.RemovePopup(gameObject);
                }
            });
        }
    }

    public void OnClose()
    {
        AudioManager.PlayCloseSound();
        PopupManager.RemovePopup(gameObject);
    }

    public static void Show()
    {
        GameObject prefab = AssetManager.LoadAtModule("ProfileImagePopup", "Town");
        // Returns without showing anything when the prefab cannot be loaded.
        if (null == prefab)
            return;
        GameObject obj = Object.Instantiate(prefab) as GameObject;
        PopupManager.AddPopup(obj, true, false, null);
    }
}
