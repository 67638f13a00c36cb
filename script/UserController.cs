using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The top bars: the lord (name, level, VIP, experience, gems) and the resources on the right
    /// (orders, gold, grain, troops), refreshed when the server pushes resources or the name changes.
    /// </summary>
    public class UserController
    {
        private global::UserController mView;
        private GlobalModel mGlobalModel;
        private CityModel mCityModel;

        public UserController(global::UserController view)
        {
            mView = view;
        }

        public void Start()
        {
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mGlobalModel.AddObserver("UpdateResource", OnUpdate);
            mCityModel = ModelManager.GetModel<CityModel>();
            mCityModel.AddObserver("ChangeName", OnUpdate);
            mCityModel.AddObserver("ChangeHead", OnUpdate);

            // The lord's portrait leads to the castellan tab of the town hall.
            UIEventListener.Get(mView.gameObject).onClick = delegate (GameObject go)
            {
                Window.Show("Town", 1);
            };
            mView.InvalidNow();
        }

        private void OnUpdate(object data)
        {
            mView.InvalidNow();
        }

        public void CommitData()
        {
            UserValue user = GlobalModel.GetUser();
            Transform t = mView.transform;
            UnityHelper.GetLabel(t, "Name").text = user.nickname;
            UnityHelper.GetLabel(t, "Level").text = Format("city_level", "Lv.{0}", user.level);
            UnityHelper.GetLabel(t, "Vip").text = Format("city_vip", "VIP {0}", user.vip_lv);
            UnityHelper.Get<UIProgressBar>(t, "Exp").value = user.max_exp > 0 ? (float)user.exp / user.max_exp : 0f;
            UnityHelper.GetLabel(t, "Gem/Label").text = user.gold.ToString();
            XmlHero head = XmlModel.Get<XmlHero>(user.avatarID);
            UnityHelper.GetSprite(t, "Head").spriteName = head != null ? head.head_photo_id : "head_default";

            GameObject grid = UnityHelper.GetObject(ModuleManager.UIPanel, "AnchorTopRight/InfoGrid");
            UnityHelper.GetLabel(grid, "Orders/Label").text = user.orders + "/" + user.orders_max;
            UnityHelper.GetLabel(grid, "Gold/Label").text = user.silver.ToString();
            UnityHelper.GetLabel(grid, "Forage/Label").text = user.forage.ToString();
            UnityHelper.GetLabel(grid, "Army/Label").text = user.army_num.ToString();
        }

        private static string Format(string key, string fallback, object value)
        {
            string text = XmlModel.GetLanguage(key);
            return string.Format(text ?? fallback, value);
        }

        public void OnDestroy()
        {
            if (mGlobalModel != null)
            {
                mGlobalModel.RemoveObserver("UpdateResource", OnUpdate);
                mCityModel.RemoveObserver("ChangeName", OnUpdate);
                mCityModel.RemoveObserver("ChangeHead", OnUpdate);
                mGlobalModel = null;
            }
        }
    }
}
