/*
 * Runs the achievement window. InitView builds the list view under the window, subscribes three
 * model events and asks the model to open the achievement view; the reply reaches OnList, which
 * fills the list. A row's Complete event stores its aid in mClaimedAid and asks the model to
 * receive it. The success reply goes through OnReceived to OnList, which marks that row and resets
 * mClaimedAid. OnDestroy must remove the same three observers that InitView added.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Achievement window: the list with stars and progress; a done achievement's Claim asks for
    /// its reward, the server answers with the whole list and the claimed row lights its stars.
    /// </summary>
    public class AchievementController
    {
        private global::AchievementController mView;
        private AchievementModel mModel;
        private UIListContent mList;
        /// <summary>
        /// Aid of the row whose claim is pending. OnList sets it back to 0 after one pass, so only
        /// the first list after a claim marks a row.
        /// </summary>
        private int mClaimedAid;

        public AchievementController(global::AchievementController view)
        {
            mView = view;
        }

        public void InitView()
        {
            mModel = ModelManager.GetModel<AchievementModel>();
            GameObject content = Object.Instantiate(AssetManager.LoadAtModule("AchievementView", "Achievement")) as GameObject;
            content.name = "AchievementView";
            content.transform.parent = mView.transform;
            content.transform.localScale = Vector3.one;
            content.transform.localPosition = new Vector3(0f, -40f);
            mList = UnityHelper.Get<UIListContent>(content, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("AchievementItemRender", "Achievement");
            mList.eventHandler = OnItemEvent;
            mModel.AddObserver("Get_achievement_view_info", OnList);
            mModel.AddObserver("Receive_reward_success", OnReceived);
            mModel.AddObserver("Star_Effect", OnStarEffect);
            // Clears the city's Achievement flag as soon as the window is built.
            global::CityController.RemoveFlag("Achievement");
            // Sent after the observers are added, so the reply reaches OnList.
            mModel.OpenAchievementView();
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("Get_achievement_view_info", OnList);
            mModel.RemoveObserver("Receive_reward_success", OnReceived);
            mModel.RemoveObserver("Star_Effect", OnStarEffect);
        }

        private void OnList(object data)
        {
            ListCollection list = new ListCollection();
            foreach (AchievementValue value in data as AchievementValue[])
            {
                // Example: after claiming aid 7, the row with aid 7 gets isEffect true and every
                // other row gets false.
                value.isEffect = value.aid == mClaimedAid;
                list.Add(value);
            }
            mClaimedAid = 0;
            mList.DataProvider = list;
        }

        private void OnReceived(object data)
        {
            LabelAlert.Show(XmlModel.GetLanguage("achievement_claimed"));
            // The success reply carries the whole list, so it refills the rows the same way the
            // open reply does.
            OnList(data);
            ModelManager.GetModel<GlobalModel>().CheckAchievementFlag();
        }

        /// <summary>
        /// The newly lit star of a claimed achievement pops.
        /// </summary>
        private void OnStarEffect(object star)
        {
            TweenScale tween = TweenScale.Begin((star as UISprite).gameObject, 0.3f, Vector3.one);
            // Begin tweens to scale 1 over 0.3 s; setting from afterwards makes the star shrink
            // from double size back to normal.
            tween.from = Vector3.one * 2f;
        }

        private void OnItemEvent(string type, object data)
        {
            AchievementValue value = data as AchievementValue;
            if (type == "Complete")
            {
                // Stored before the request so the list that answers it can pick out this row.
                mClaimedAid = value.aid;
                mModel.ReceiveAchievement(value.aid);
            }
            else if (type == "Select" && value.status == 0)
            {
                // A selected row with status 0 only shows the not-yet message; other event types
                // and statuses do nothing here.
                LabelAlert.Show(XmlModel.GetLanguage("achievement_notyet"));
            }
        }
    }
}
