using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// What a building's menu entries do (ids of XmlBuild.menu): 1 shows or hides the building's
    /// info (the menu stays), 2 opens the building's window on its upgrade tab, 3 on its own work
    /// (tab 1), 4 opens a building without an upgrade tab, 5 the collect tab of the process window,
    /// 9 a world city's famous-city contest (FamilyCityPopup).
    /// </summary>
    public class BuildMenuPopup
    {
        private global::BuildMenuPopup mView;

        public BuildMenuPopup(global::BuildMenuPopup view)
        {
            mView = view;
        }

        public void Start()
        {
        }

        public void OnClickItem(string type, object data)
        {
            XmlBuild xml = mView.mXml;
            switch (type)
            {
                case "1":
                    GameObject info = UnityHelper.GetObject(mView.transform, "Info");
                    info.SetActive(!info.activeSelf);
                    mView.InvalidNow();
                    break;
                case "2":
                case "4":
                    Window.Show(xml.key, 0);
                    break;
                case "3":
                    Window.Show(xml.key, 1);
                    break;
                case "5":
                    Window.Show("Process", 0);
                    break;
                case "6":
                    ModelManager.GetModel<PlaceModel>().cityData = mView.mData as WorldCityValue;
                    ModuleManager.Show("Place", true);
                    break;
                case "7":
                    Migrate(xml, mView.mData as WorldCityValue);
                    break;
                case "8":
                    WorldDescPopup.Show(xml, mView.mData as WorldCityValue);
                    break;
                case "9":
                    // The famous-city contest of this city (WorldController opens FamilyCityPopup on "openCityWar").
                    ModelManager.GetModel<FamilyModel>().nowCityID = xml.id;
                    ModelManager.GetModel<FamilyModel>().RequestOpenCityWar(xml.id);
                    break;
                case "10":
                    PlaceDescPopup.Show(xml, mView.mData as PlaceValue);
                    break;
                case "12":
                    Attack(mView.mData as PlaceValue);
                    break;
                case "13":
                    PlaceProtectPopup.Show(OnChooseProtect);
                    break;
                case "15":
                    ShowMessage();
                    break;
            }
        }

        /// <summary>
        /// Moving waits for the cooldown of the last move and needs another city than the own one;
        /// then the player confirms.
        /// </summary>
        private void Migrate(XmlBuild xml, WorldCityValue city)
        {
            UserValue user = GlobalModel.GetUser();
            if (user.migrate > 0)
            {
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("place_migrate_cd"), TimeHelper.GetString(user.migrate)));
            }
            else if (city.place_id == user.place_id)
            {
                LabelAlert.Show(XmlModel.GetLanguage("place_migrate_same"));
            }
            else
            {
                Alert.Show(string.Format(XmlModel.GetLanguage("place_migrate_confirm"), xml.name), XmlModel.GetLanguage("com_tips"), 3u, null,
                    delegate (uint detail)
                    {
                        if (detail == Alert.YES)
                        {
                            ModelManager.GetModel<PlaceModel>().RequestChangeCity(city.place_id);
                        }
                    });
            }
        }

        /// <summary>
        /// A lord who was just fought rests for cold_time seconds.
        /// </summary>
        private void Attack(PlaceValue place)
        {
            if (place.cold_time > 0)
            {
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("place_coldtime"), TimeHelper.GetString(place.cold_time)));
                return;
            }
            ModelManager.GetModel<BattleModel>().RequestBattleFight(BattleType.BATTLE_PLACE, place.user_id, place.region_id, null, true);
        }

        /// <summary>
        /// The message popup (a plain view): send saves the text on the estate, an empty text is told.
        /// </summary>
        private void ShowMessage()
        {
            GameObject go = Object.Instantiate(AssetManager.LoadAtModule("PlaceMessagePopup", "Place")) as GameObject;
            PopupManager.AddPopup(go, true, false);
            UIInput input = UnityHelper.Get<UIInput>(go, "Input");
            UnityHelper.GetLabel(go, "lbTitle").text = XmlModel.GetLanguage("place_message");
            UnityHelper.GetLabel(go, "btnSend/Label").text = XmlModel.GetLanguage("place_send");
            UnityHelper.GetLabel(go, "btnCancel/Label").text = XmlModel.GetLanguage("com_cancel");
            EventDelegate.Add(UnityHelper.GetButton(go, "btnCancel").onClick, delegate { PopupManager.RemovePopup(go, true); });
            EventDelegate.Add(UnityHelper.GetButton(go, "btnSend").onClick, delegate
            {
                if (input.value.Trim() == string.Empty)
                {
                    LabelAlert.Show(XmlModel.GetLanguage("com_pleasesay"));
                    return;
                }
                ModelManager.GetModel<PlaceModel>().RequestChangeMessage(input.value);
                PopupManager.RemovePopup(go, true);
            });
        }

        private void OnChooseProtect(object type)
        {
            if ((int)type <= 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("place_pickprotect"));
                return;
            }
            ModelManager.GetModel<PlaceModel>().RequestBuyProtect(type);
        }
    }
}
