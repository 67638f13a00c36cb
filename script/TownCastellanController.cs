/*
 * Shows the lord's portrait, name, level and prestige, and wires two buttons to the rename and
 * portrait popups. Start subscribes to the city model's ChangeName and ChangeHead events before
 * the first draw. Both events redraw everything from the current user through one handler, and
 * OnDestroy removes both observers.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Town hall tab "castellan": the lord's portrait, name, level and prestige; buttons open the
    /// rename popup and the portrait picker; refreshed when the server confirms a change.
    /// </summary>
    public class TownCastellanController
    {
        private global::TownCastellanController mView;
        private CityModel mCityModel;

        public TownCastellanController(global::TownCastellanController view)
        {
            mView = view;
        }

        public void Start()
        {
            mCityModel = ModelManager.GetModel<CityModel>();
            mCityModel.AddObserver("ChangeName", OnChange);
            mCityModel.AddObserver("ChangeHead", OnChange);
            InitView();
            // The first draw reuses the event handler with a null payload, which the handler does
            // not read.
            OnChange(null);
        }

        private void InitView()
        {
            Transform t = mView.transform;
            UnityHelper.GetLabel(t, "btnName/Label").text = XmlModel.GetLanguage("town_gai");
            UnityHelper.GetLabel(t, "btnHead/Label").text = XmlModel.GetLanguage("town_changeimg");
            EventDelegate.Add(UnityHelper.GetButton(t, "btnName").onClick, delegate { ChangeNamePopup.Show(true); });
            EventDelegate.Add(UnityHelper.GetButton(t, "btnHead").onClick, delegate { ProfileImagePopup.Show(); });
        }

        private void OnChange(object data)
        {
            UserValue user = GlobalModel.GetUser();
            Transform t = mView.transform;
            // The sprite name is "h" followed by the avatar id, so 7 gives "h7".
            UnityHelper.GetSprite(t, "Head").spriteName = "h" + user.avatarID;
            UnityHelper.GetLabel(t, "lbName").text = user.nickname;
            UnityHelper.GetLabel(t, "lbLevel").text = string.Format(XmlModel.GetLanguage("city_level"), user.level);
            UnityHelper.GetLabel(t, "lbPrestige").text = string.Format(XmlModel.GetLanguage("town_prestige"), user.prestige);
        }

        public void OnDestroy()
        {
            // Guarded so that a destroy without a prior Start does not touch a null model.
            if (mCityModel != null)
            {
                mCityModel.RemoveObserver("ChangeName", OnChange);
                mCityModel.RemoveObserver("ChangeHead", OnChange);
            }
        }
    }
}
