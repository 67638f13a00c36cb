/*
 * Fills a building window tab for the building CityModel marks as open, and keeps it current by
 * listening to the model's upgrade, building-info and repair notices. Each OnRefresh recomputes
 * the view from the model: the level, whether a next level exists through NextCost, the broken
 * state and the number of busy build queues. An upgrade click checks level, cost and queue in that
 * order and sends the request only when all three pass. The model answers through the observed
 * events, and OnDestroy removes the three observers that Start added.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// A building window's first tab: the building's name and text, this level and the next
    /// (UIBuildInfoItemRenderer) and the upgrade buttons. An upgrade needs the town hall above the
    /// building (the town hall: the lord above it), the gold of the next level and a free build
    /// queue; otherwise the game's message shows and nothing is sent. "Fast" upgrades with gems.
    /// A building wrecked in an attack (BuildingValue.broken 1) shows only its repair button.
    /// </summary>
    public class BuildDecsController
    {
        private global::BuildDecsController mView;
        private CityModel mCityModel;
        private XmlBuild mXml;
        /// <summary>
        /// Renderer for the current level; mNext shows the next level and is hidden when there is
        /// none.
        /// </summary>
        private UIItemRenderer mCurrent;
        private UIItemRenderer mNext;

        public BuildDecsController(global::BuildDecsController view)
        {
            mView = view;
        }

        public void Start()
        {
            mCityModel = ModelManager.GetModel<CityModel>();
            mCityModel.AddObserver("UpGradeBuild", OnRefresh);
            mCityModel.AddObserver("GetBuildInfo", OnRefresh);
            mCityModel.AddObserver("RepairBuiling", OnRepaired);
            // The open building id is read once, so this tab shows the same building for its whole
            // life.
            mXml = mCityModel.GetXmlById(mCityModel.openBuildID);
            Transform t = mView.transform;
            mCurrent = UnityHelper.Get<UIItemRenderer>(t, "Current");
            mNext = UnityHelper.Get<UIItemRenderer>(t, "Next");
            UnityHelper.GetLabel(t, "Build/btnUpGrade/Label").text = XmlModel.GetLanguage("city_shengji");
            UnityHelper.GetLabel(t, "btnFast/Label").text = XmlModel.GetLanguage("city_fast");
            EventDelegate.Add(UnityHelper.GetButton(t, "Build/btnUpGrade").onClick, delegate { OnClickUpgrade(0); });
            EventDelegate.Add(UnityHelper.GetButton(t, "btnFast").onClick, delegate { OnClickUpgrade(1); });
            UnityHelper.GetLabel(t, "btnRepair/Label").text = XmlModel.GetLanguage("city_repair");
            EventDelegate.Add(UnityHelper.GetButton(t, "btnRepair").onClick, delegate { mCityModel.RequestRepairBuiling(mXml.id); });
            // First fill from the model's current data; later refreshes come from the observers.
            OnRefresh(null);
        }

        private int Level
        {
            get
            {
                BuildingValue build = mCityModel.GetBuildDataById(mXml.id);
                // A building without data counts as level 0, so the next level looked up is 1.
                return build == null ? 0 : build.clv;
            }
        }

        private void OnRefresh(object data)
        {
            Transform t = mView.transform;
            UnityHelper.GetLabel(t, "lbName").text = mXml.name;
            UnityHelper.GetLabel(t, "lbDesc").text = mXml.desc;
            mCurrent.Data = Info(Level, false);
            BuildingValue build = mCityModel.GetBuildDataById(mXml.id);
            // A broken building hides both upgrade buttons and shows the repair button and the
            // broken label.
            bool broken = build != null && build.broken == 1;
            UnityHelper.GetLabel(t, "lbBroken").text = broken ? XmlModel.GetLanguage("city_broken") : string.Empty;
            UnityHelper.GetObject(t, "btnRepair").SetActive(broken);
            // A level past the end of its table gives -1, which hides the next-level renderer and
            // both upgrade buttons; a cost of 0 still counts as a next level.
            bool hasNext = NextCost() >= 0;
            mNext.gameObject.SetActive(hasNext);
            if (hasNext)
                mNext.Data = Info(Level + 1, true);
            UnityHelper.GetObject(t, "Build/btnUpGrade").SetActive(hasNext && !broken);
            UnityHelper.GetObject(t, "btnFast").SetActive(hasNext && !broken);
            // A queue is busy when it has a positive qid and a positive ctime; for example, three
            // entries of which one has ctime 0 count as 2 of maxTimeCount.
            int busy = 0;
            if (mCityModel.buildsCache != null && mCityModel.buildsCache.coldlist != null)
            {
                foreach (ColdListValue item in mCityModel.buildsCache.coldlist)
                {
                    if (item != null && item.qid > 0 && item.ctime > 0) busy++;
                }
            }
            UnityHelper.GetLabel(t, "lbQueue").text = string.Format(XmlModel.GetLanguage("city_queue"), busy, mCityModel.maxTimeCount);
        }

        private BuildInfoData Info(int level, bool isNext)
        {
            BuildInfoData info = new BuildInfoData();
            info.module = mXml.key;
            info.level = level;
            info.isNext = isNext;
            return info;
        }

        /// <summary>The gold of the next level, -1 past the last level of the building's table.</summary>
        private int NextCost()
        {
            int next = Level + 1;
            // Each building key reads coins_required from its own level table at row Level + 1
            // (level 4 reads row 5); the four House keys share the residence table, and any other
            // key gives -1.
            switch (mXml.key)
            {
                case "Town": XmlCastle c = XmlModel.Get<XmlCastle>(next); return c == null ? -1 : c.coins_required;
                case "Camp": XmlBarracks b = XmlModel.Get<XmlBarracks>(next); return b == null ? -1 : b.coins_required;
                case "Meeting": XmlMeeting m = XmlModel.Get<XmlMeeting>(next); return m == null ? -1 : m.coins_required;
                case "Training": XmlArena a = XmlModel.Get<XmlArena>(next); return a == null ? -1 : a.coins_required;
                case "Storage": XmlWarehouse w = XmlModel.Get<XmlWarehouse>(next); return w == null ? -1 : w.coins_required;
                case "Smithy": XmlSmithy s = XmlModel.Get<XmlSmithy>(next); return s == null ? -1 : s.coins_required;
                case "Farm": XmlFarm f = XmlModel.Get<XmlFarm>(next); return f == null ? -1 : f.coins_required;
                case "Market": XmlMarket k = XmlModel.Get<XmlMarket>(next); return k == null ? -1 : k.coins_required;
                case "House": case "House1": case "House2": case "House3":
                    XmlResidence r = XmlModel.Get<XmlResidence>(next); return r == null ? -1 : r.coins_required;
            }
            return -1;
        }

        private void OnClickUpgrade(int fast)
        {
            UserValue user = GlobalModel.GetUser();
            int busy = 0;
            // Counts busy queues the same way as OnRefresh.
            if (mCityModel.buildsCache.coldlist != null)
            {
                foreach (ColdListValue item in mCityModel.buildsCache.coldlist)
                {
                    if (item != null && item.qid > 0 && item.ctime > 0) busy++;
                }
            }
            // The town hall may not pass the lord's level, and other buildings may not pass the
            // town level; for example, a level 5 barracks is refused while the town is level 5.
            if (mXml.key == "Town" ? Level >= user.level : Level >= mCityModel.townLevel)
                LabelAlert.Show(XmlModel.GetLanguage(mXml.key == "Town" ? "city_needlord" : "city_needtown"));
            else if (NextCost() > user.silver)
                LabelAlert.Show(XmlModel.GetLanguage("city_nogold"));
            else if (fast == 0 && busy >= mCityModel.maxTimeCount)
                LabelAlert.Show(XmlModel.GetLanguage("city_queuefull"));
            else
                mCityModel.RequsetUpGradeBuilding(mXml.id, fast);
        }

        /// <summary>The server repaired the building: it works (and can be upgraded) again.</summary>
        private void OnRepaired(object data)
        {
            BuildingValue build = mCityModel.GetBuildDataById(mXml.id);
            // Clears the flag locally rather than waiting for fresh building data, so the refresh
            // below shows the upgrade buttons again.
            if (build != null) build.broken = 0;
            LabelAlert.Show(XmlModel.GetLanguage("city_repairok"));
            OnRefresh(null);
        }

        public void OnDestroy()
        {
            // The null check covers a destroy that happens before Start has set mCityModel.
            if (mCityModel != null)
            {
                mCityModel.RemoveObserver("UpGradeBuild", OnRefresh);
                mCityModel.RemoveObserver("GetBuildInfo", OnRefresh);
                mCityModel.RemoveObserver("RepairBuiling", OnRepaired);
            }
        }
    }
}
