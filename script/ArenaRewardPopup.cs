/*
 * Shows the arena's weekly reward popup. Start binds the list and close button, observes the list
 * and item update events, and asks for the list with RewardList. OnRewardList writes the week's
 * range and numbers each reward by its position. A Select click remembers that reward in mClaiming
 * and asks for it, and the update event marks that same object claimed and redraws its row. Both
 * observers are removed in OnClose.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The arena's weekly rewards: the week and one row per reward (UIArenaRewardItemRender); a claim
    /// asks the server for that reward and marks the row claimed when it answers.
    /// </summary>
    public class ArenaRewardPopup
    {
        private global::ArenaRewardPopup mView;
        private ArenaModel mModel;
        private UIListContent mList;
        /// <summary>
        /// The reward waiting for the server's answer. Only one is held, so a second click before
        /// the answer replaces it.
        /// </summary>
        private AthleticsWeekRewardValue mClaiming;

        public ArenaRewardPopup(global::ArenaRewardPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<ArenaModel>();
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("ArenaRewardItemRender", "Arena");
            mList.eventHandler = OnClickItem;
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnClose").onClick, OnClose);
            mModel.AddObserver("Open_week_reward_view", OnRewardList);
            mModel.AddObserver("Update_week_reward_item", OnReceived);
            mModel.RewardList();
        }

        private void OnRewardList(object data)
        {
            AthleticsRewardListValue value = data as AthleticsRewardListValue;
            UnityHelper.GetLabel(mView.transform, "LblTime").text = string.Format(XmlModel.GetLanguage("arena_reward_time"), value.start_time, value.end_time);
            ListCollection list = new ListCollection();
            if (value.athleticsWeekReward != null)
            {
                for (int i = 0; i < value.athleticsWeekReward.Length; i++)
                {
                    // num is overwritten with the row index 0, 1, 2 and so on, replacing whatever
                    // the server sent in it.
                    value.athleticsWeekReward[i].num = i;
                    list.Add(value.athleticsWeekReward[i]);
                }
            }
            mList.DataProvider = list;
        }

        private void OnClickItem(string type, object data)
        {
            if (type == "Select")
            {
                mClaiming = data as AthleticsWeekRewardValue;
                mModel.ReceiveReward(mClaiming.id);
            }
        }

        private void OnReceived(object data)
        {
            if (mClaiming != null)
            {
                // Setting open_reward to 1 marks the reward claimed, and UpdateItem redraws only
                // that row from the same object.
                mClaiming.open_reward = 1;
                mList.DataProvider.UpdateItem(mClaiming);
                // Clearing it means a later update event with no click behind it changes nothing.
                mClaiming = null;
            }
        }

        private void OnClose()
        {
            AudioManager.PlayCloseSound();
            mModel.RemoveObserver("Open_week_reward_view", OnRewardList);
            mModel.RemoveObserver("Update_week_reward_item", OnReceived);
            PopupManager.RemovePopup(mView.gameObject);
        }
    }
}
