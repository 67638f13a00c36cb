using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The top bars: the lord (name, level, VIP, experience, gems) and the resources on the right
    /// (orders, gold, grain, troops), refreshed when the server pushes resources or the name changes.
    /// A tap on a resource opens its tips (CityTipsPopup, XmlCityTips); the buff icons under the lord
    /// (equipment and city buffs of the user, UIBuffItemRenderer) open their own tips.
    /// </summary>
    public class UserController
    {
        private global::UserController mView;
        private GlobalModel mGlobalModel;
        private CityModel mCityModel;
        private int mLevel;
        private int mTownLevel;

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
            mCityModel.AddObserver("GetBuildInfo", OnBuildInfo);
            // The level and town level are taken as baselines here, so only rises after start lead
            // to guides.
            mLevel = GlobalModel.GetUser().level;
            mTownLevel = mCityModel.townLevel;
            mGlobalModel.AddObserver("PushEquipBuff", OnUpdateBuffs);
            mGlobalModel.AddObserver("PushWarCityBuff", OnUpdateBuffs);

            GameObject grid = UnityHelper.GetObject(ModuleManager.UIPanel, "AnchorTopRight/InfoGrid");
            foreach (string key in new[] { "Orders", "Gold", "Forage", "Army" })
            {
                // Each child's name is also its XmlCityTips key and the case chosen in
                // OnClickResource.
                UIEventListener.Get(UnityHelper.GetObject(grid, key)).onClick = OnClickResource;
            }
            // Builds the first icons without waiting for a buff push; the argument is ignored.
            OnUpdateBuffs(null);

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
            CheckUnlocks();
        }

        private void OnBuildInfo(object data)
        {
            CheckUnlocks();
        }

        /// <summary>
        /// A new player level or town level guides the buildings and skills it opens (XmlBuild
        /// open_point, guide_step); not while the new-player guide runs. The first building info only
        /// sets the town level.
        /// </summary>
        private void CheckUnlocks()
        {
            UserValue user = GlobalModel.GetUser();
            GuideModel guide = ModelManager.GetModel<GuideModel>();
            // The baseline moves up even while the new-player guide runs, so levels gained during
            // the guide are never guided later.
            if (user.level > mLevel)
            {
                mLevel = user.level;
                if (!user.isGuide)
                {
                    guide.CheckUserLevel();
                }
            }
            int town = mCityModel.townLevel;
            // mTownLevel is 0 until the first building info arrives, so that first info only sets
            // the baseline.
            if (town > mTownLevel && mTownLevel > 0 && !user.isGuide)
            {
                guide.CheckTownLevel();
            }
            // This is always updated, so the same town level never guides twice.
            mTownLevel = town;
        }

        public void CommitData()
        {
            UserValue user = GlobalModel.GetUser();
            Transform t = mView.transform;
            UnityHelper.GetLabel(t, "Name").text = user.nickname;
            UnityHelper.GetLabel(t, "Level").text = Format("city_level", "Lv.{0}", user.level);
            UnityHelper.GetLabel(t, "Vip").text = Format("city_vip", "VIP {0}", user.vip_lv);
            // A max_exp of 0 would divide by zero, so the bar shows empty instead; exp 30 of 120
            // gives 0.25.
            UnityHelper.Get<UIProgressBar>(t, "Exp").value = user.max_exp > 0 ? (float)user.exp / user.max_exp : 0f;
            UnityHelper.GetLabel(t, "Gem/Label").text = user.gold.ToString();
            XmlHero head = XmlModel.Get<XmlHero>(user.avatarID);
            // An avatar with no XmlHero row falls back to the default head.
            UnityHelper.GetSprite(t, "Head").spriteName = head != null ? head.head_photo_id : "head_default";

            GameObject grid = UnityHelper.GetObject(ModuleManager.UIPanel, "AnchorTopRight/InfoGrid");
            UnityHelper.GetLabel(grid, "Orders/Label").text = user.orders + "/" + user.orders_max;
            UnityHelper.GetLabel(grid, "Gold/Label").text = user.silver.ToString();
            UnityHelper.GetLabel(grid, "Forage/Label").text = user.forage.ToString();
            UnityHelper.GetLabel(grid, "Army/Label").text = user.army_num.ToString();
        }

        private void OnClickResource(GameObject go)
        {
            // A resource with no tips row ignores the tap and plays no sound.
            XmlCityTips xml = XmlModel.Get<XmlCityTips>(go.name);
            if (xml == null) return;
            AudioManager.PlayButtonSound();
            UserValue user = GlobalModel.GetUser();
            CityModel city = mCityModel;
            string desc;
            switch (go.name)
            {
                case "Orders":
                    // This is the cost of the next purchase: after 3 purchases it is row 4. Past
                    // the table's end the cost shows "-".
                    XmlOrder order = XmlModel.Get<XmlOrder>(mGlobalModel.orderCount + 1);
                    // {0} orders, {1} maximum, {2} next cost, {3} purchases made.
                    desc = string.Format(xml.tips, user.orders, user.orders_max, order == null ? "-" : order.cost.ToString(), mGlobalModel.orderCount);
                    break;
                case "Gold":
                    XmlWarehouse vault = XmlModel.Get<XmlWarehouse>(city.storageLevel);
                    // The storage building's level gives the gold capacity. A level with no row
                    // shows 0.
                    desc = string.Format(xml.tips, user.silver, vault == null ? 0 : vault.vault);
                    break;
                case "Forage":
                    XmlWarehouse granary = XmlModel.Get<XmlWarehouse>(city.storageLevel);
                    desc = string.Format(xml.tips, user.forage, granary == null ? 0 : granary.granary);
                    break;
                // "Army" is the only other name wired to this handler.
                default:
                    XmlArena arena = XmlModel.Get<XmlArena>(city.trainingLevel);
                    desc = string.Format(xml.tips, user.army_num, arena == null ? 0 : arena.mercenaries);
                    break;
            }
            global::CityTipsPopup.Show(desc, xml, go.transform);
        }

        /// <summary>One icon per buff of the user: equipment buffs, then the city war buffs.</summary>
        private void OnUpdateBuffs(object data)
        {
            UserValue user = GlobalModel.GetUser();
            Transform grid = UnityHelper.GetObject(mView.transform, "Buffs").transform;
            // Destroy takes effect at the end of the frame, so the old icons still count as
            // children of the grid until then.
            for (int i = grid.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(grid.GetChild(i).gameObject);
            }
            // Equipment icons come first, then city war buffs.
            AddBuffs(grid, user.equip_buff, BuffType.EQUIP);
            AddBuffs(grid, user.warcity_buff, BuffType.CITY);
        }

        private void AddBuffs(Transform grid, EquipBuffValue[] buffs, BuffType type)
        {
            // A user with no buffs of this kind adds no icons.
            if (buffs == null) return;
            GameObject prefab = AssetManager.LoadAtModule("BuffItemRender", "City");
            foreach (EquipBuffValue buff in buffs)
            {
                GameObject go = Object.Instantiate(prefab) as GameObject;
                // This gives names such as "EQUIP-12" for an equipment buff with id 12.
                go.name = type + "-" + buff.buff_id;
                // Setting parent keeps the world transform, so the local scale is reset to one
                // after it.
                go.transform.parent = grid;
                go.transform.localScale = Vector3.one;
                UIBuffItemRenderer render = go.GetComponent<UIBuffItemRenderer>();
                render.SetData(buff, type);
                // Any event from the renderer removes only this icon. The user's buff arrays are
                // not changed, so the next push rebuilds it.
                render.eventHandler = delegate (string kind, object id)
                {
                    Object.Destroy(go);
                };
            }
        }

        private static string Format(string key, string fallback, object value)
        {
            string text = XmlModel.GetLanguage(key);
            // The language text needs a {0}; "Lv.{0}" with level 12 gives "Lv.12". A missing key
            // uses the fallback.
            return string.Format(text ?? fallback, value);
        }

        public void OnDestroy()
        {
            // Before Start, or on a second call, there is nothing to remove; setting mGlobalModel
            // to null makes a repeated call do nothing.
            if (mGlobalModel != null)
            {
                mGlobalModel.RemoveObserver("UpdateResource", OnUpdate);
                mCityModel.RemoveObserver("ChangeName", OnUpdate);
                mCityModel.RemoveObserver("ChangeHead", OnUpdate);
                mCityModel.RemoveObserver("GetBuildInfo", OnBuildInfo);
                mGlobalModel.RemoveObserver("PushEquipBuff", OnUpdateBuffs);
                mGlobalModel.RemoveObserver("PushWarCityBuff", OnUpdateBuffs);
                mGlobalModel = null;
            }
        }
    }
}
