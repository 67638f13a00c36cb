/*
 * Shows one row per city build queue. The queues with a running timer come first, then free queues
 * up to mCityModel.maxTimeCount, then one row for adding a queue while there are fewer than four.
 * Every row is a ColdListValue whose qid marks its kind: positive for a running queue, -1 for a
 * free one and -2 for the add row. The list is rebuilt on Start and on the speed-up, add-queue and
 * building-upgrade notices. Clicking the add row requests a new queue. Clicking speed-up prices
 * the time left in gold, checks the player's gold and asks for confirmation before sending.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Process window tab "upgrade": one row per build queue (UIProcessBuildColdItemRenderer): the
    /// running upgrades with their countdown (speed up with gems), the free queues, and one row to
    /// buy another queue while fewer than four exist.
    /// </summary>
    public class ProcessUpgradeController
    {
        private const int MaxQueues = 4;
        private global::ProcessUpgradeController mView;
        private CityModel mCityModel;
        private UIListContent mList;
        private ListCollection mCollection;

        public ProcessUpgradeController(global::ProcessUpgradeController view)
        {
            mView = view;
        }

        public void Start()
        {
            mCityModel = ModelManager.GetModel<CityModel>();
            mCityModel.AddObserver("Speedqueue", OnRefresh);
            mCityModel.AddObserver("Addbuildqueue", OnRefresh);
            mCityModel.AddObserver("UpGradeBuild", OnRefresh);
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("ProcessBuildColdItemRenderer", "Process");
            mList.eventHandler = OnClickItem;
            mCollection = new ListCollection();
            mList.DataProvider = mCollection;
            OnRefresh(null);
        }

        private void OnRefresh(object data)
        {
            mCollection.Clear();
            int count = 0;
            ColdListValue[] cold = mCityModel.buildsCache.coldlist;
            if (cold != null)
            {
                foreach (ColdListValue item in cold)
                {
                    // Only entries with a queue id and time left are counted, and the count stops
                    // at maxTimeCount, so any extra entries are dropped.
                    if (item != null && item.qid > 0 && item.ctime > 0 && count < mCityModel.maxTimeCount)
                    {
                        mCollection.Add(item);
                        count++;
                    }
                }
            }
            // Pads the list with free rows; for example, a maxTimeCount of 3 with one running
            // queue adds two rows with qid -1.
            for (; count < mCityModel.maxTimeCount; count++)
            {
                ColdListValue idle = new ColdListValue();
                idle.qid = -1;
                mCollection.Add(idle);
            }
            // At four queues the add row is left out.
            if (mCityModel.maxTimeCount < MaxQueues)
            {
                ColdListValue add = new ColdListValue();
                add.qid = -2;
                mCollection.Add(add);
            }
        }

        private void OnClickItem(string type, object data)
        {
            ColdListValue item = data as ColdListValue;
            if (type == "ClickAddTeam")
            {
                mCityModel.RequestAddbuildqueue();
            }
            else if (type == "ClickSubColdTime")
            {
                // One gem a minute left, at least one.
                int cost = Mathf.Max(1, Mathf.CeilToInt(item.ctime / 60f));
                // For example, 150 left gives ceil(2.5) = 3 and 30 left gives 1, and this cost is
                // compared with the player's gold.
                if (GlobalModel.GetUser().gold < cost)
                {
                    LabelAlert.Show(XmlModel.GetLanguage("com_nogem"));
                    return;
                }
                Alert.Show(string.Format(XmlModel.GetLanguage("city_speedup"), cost), null, 3u, null, delegate (uint detail)
                {
                    if (detail == 1)
                        mCityModel.RequestSpeedqueue(item.qid, 0);
                });
            }
        }

        public void OnDestroy()
        {
            // mCityModel is set only in Start, so this check covers OnDestroy running before
            // Start.
            if (mCityModel != null)
            {
                mCityModel.RemoveObserver("Speedqueue", OnRefresh);
                mCityModel.RemoveObserver("Addbuildqueue", OnRefresh);
                mCityModel.RemoveObserver("UpGradeBuild", OnRefresh);
            }
        }
    }
}
