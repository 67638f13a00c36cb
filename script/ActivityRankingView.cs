/*
 * Ranking tab that does not use the shared tab base. Start subscribes GetRanking and requests it
 * with the tab's active id. OnRanking fills the time, the tab's description and one row per rank
 * line. OnDestroy removes the observer.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Ranking activity: (26,30){active_id} gives the time and the prize table, one "rank#type:id:count,..."
    /// line per rank ('|' between lines), shown as UIActivityRankingItemRenderer rows.
    /// </summary>
    public class ActivityRankingView
    {
        private global::ActivityRankingView mView;
        private ActivityModel mModel;

        public ActivityRankingView(global::ActivityRankingView view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<ActivityModel>();
            mModel.AddObserver("GetRanking", OnRanking);
            mModel.RequestGetRanking(mView.tabData.id);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("GetRanking", OnRanking);
        }

        private void OnRanking(object data)
        {
            PresultActiveDescValue value = data as PresultActiveDescValue;
            UnityHelper.GetLabel(mView.transform, "lbTime").text = value.open_time;
            // The description comes from the tab data, not from the reply.
            UnityHelper.GetLabel(mView.transform, "lbDesc").text = mView.tabData.desc;
            UIListContent list = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/ListContent");
            // The renderer is set on every reply, before the data is assigned.
            list.ItemRenderer = AssetManager.LoadAtModule("item/ActivityRankingItemRenderer", "Activity");
            ListCollection rows = new ListCollection();
            // Example: "a|b|c" gives three rows, "a_0", "b_1" and "c_2", where the suffix is the
            // line's index; an empty string still yields one row, "_0".
            string[] lines = value.activedesc.Split('|');
            for (int i = 0; i < lines.Length; i++)
            {
                rows.Add(lines[i] + "_" + i);
            }
            list.DataProvider = rows;
        }
    }
}
