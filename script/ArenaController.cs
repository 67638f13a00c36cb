/*
 * Runs the arena screen. InitView finds the list and labels, binds four buttons through
 * InitButton, registers the observers, then asks the model to open the arena. Answers arrive as
 * events: Open_arena_view fills the opponents and redraws the rank and challenge count from the
 * model's fields, and Update_dekaron_time starts a cooldown countdown on UpdateManager.
 * Buy_dekaron_success adds the bought challenges, and a battle Finish asks for the arena again.
 * OnDestroy removes all four observers and the timer.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The arena: my rank, challenges left and the cooldown, the opponents (UIArenaItemRender challenges
    /// and opens the player's card), new opponents, the ranking and weekly rewards popups, buying more
    /// challenges; the arena is fetched again when a fight is over.
    /// </summary>
    public class ArenaController
    {
        /// <summary>Gems for 5 more challenges.</summary>
        private const int BUY_COST = 20;

        private global::ArenaController mView;
        private ArenaModel mModel;
        private BattleModel mBattleModel;
        private UIListContent mList;
        private UILabel mLblRanking;
        private UILabel mLblCount;
        private UILabel mLblTime;
        /// <summary>
        /// Seconds of cooldown left. UpdateTime counts it down locally, one second per timer tick.
        /// </summary>
        private int mCd;

        public ArenaController(global::ArenaController view)
        {
            mView = view;
        }

        public void InitView()
        {
            mModel = ModelManager.GetModel<ArenaModel>();
            mBattleModel = ModelManager.GetModel<BattleModel>();
            Transform t = mView.transform;
            mList = UnityHelper.Get<UIListContent>(t, "View/ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("ArenaItemRender", "Arena");
            mLblRanking = UnityHelper.GetLabel(t, "View/LblRanking");
            mLblCount = UnityHelper.GetLabel(t, "View/LblCount");
            mLblTime = UnityHelper.GetLabel(t, "View/LblTime");
            // Refresh calls the model's UpdateOpponent directly, with no button sound and no gold
            // check here.
            InitButton("View/BtnRefresh", "arena_refresh", mModel.UpdateOpponent);
            InitButton("View/BtnRanking", "arena_ranking_btn", delegate { global::ArenaRankingPopup.Show(); });
            InitButton("View/BtnReward", "arena_reward_btn", delegate { global::ArenaRewardPopup.Show(); });
            InitButton("View/BtnBuy", "arena_buy", OnClickBuy);
            InitEvent();
            mModel.OpenArenaView();
        }

        private void InitButton(string path, string text, EventDelegate.Callback onClick)
        {
            UIButton button = UnityHelper.GetButton(mView.transform, path);
            UnityHelper.GetLabel(button.transform, "Label").text = XmlModel.GetLanguage(text);
            EventDelegate.Add(button.onClick, onClick);
        }

        private void InitEvent()
        {
            mModel.AddObserver("Open_arena_view", OnOpenView);
            mModel.AddObserver("Update_dekaron_time", OnUpdateTime);
            mModel.AddObserver("Buy_dekaron_success", OnBuySuccess);
            mBattleModel.AddObserver("Finish", OnBattleFinish);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("Open_arena_view", OnOpenView);
            mModel.RemoveObserver("Update_dekaron_time", OnUpdateTime);
            mModel.RemoveObserver("Buy_dekaron_success", OnBuySuccess);
            mBattleModel.RemoveObserver("Finish", OnBattleFinish);
            UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
        }

        private void OnOpenView(object data)
        {
            EnterAthleticsValue value = data as EnterAthleticsValue;
            ListCollection list = new ListCollection();
            // A null opponent array leaves the list empty.
            if (value.defianter != null)
            {
                foreach (DefianterValue defianter in value.defianter)
                {
                    list.Add(defianter);
                }
            }
            mList.DataProvider = list;
            ShowInfo();
        }

        private void ShowInfo()
        {
            mLblRanking.text = string.Format(XmlModel.GetLanguage("arena_my_rank"), mModel.mMyRanking);
            mLblCount.text = string.Format(XmlModel.GetLanguage("arena_count"), mModel.mSuccessCount);
        }

        private void OnUpdateTime(object data)
        {
            // Each cooldown event replaces the old value. UpdateTime runs once at once so the
            // label does not wait a tick. Removing the handler before adding it keeps repeated
            // events from stacking two timers, which would count down twice per second.
            mCd = (int)data;
            UpdateTime();
            UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
            UpdateManager.GetInstance().AddTimerHandler(UpdateTime, 1, -1);
        }

        private void UpdateTime()
        {
            // At zero the label empties and the timer removes itself. For example, mCd 2 shows 2,
            // then 1, and the label clears on the third tick.
            if (mCd <= 0)
            {
                mLblTime.text = string.Empty;
                UpdateManager.GetInstance().RemoveTimerHandler(UpdateTime);
                return;
            }
            // The label shows the current value before the decrement, so the last second shown is
            // 1, not 0.
            mLblTime.text = string.Format(XmlModel.GetLanguage("arena_cd"), TimeHelper.GetString(mCd));
            mCd--;
        }

        /// <summary>
        /// More challenges cost gems: too few gems is told at once, otherwise the player confirms.
        /// </summary>
        private void OnClickBuy()
        {
            AudioManager.PlayButtonSound();
            if (GlobalModel.GetUser().gold < BUY_COST)
            {
                LabelAlert.Show(XmlModel.GetLanguage("arena_no_gold"));
                return;
            }
            Alert.Show(string.Format(XmlModel.GetLanguage("arena_buy_confirm"), BUY_COST), XmlModel.GetLanguage("com_tips"), 3u, null,
                delegate (uint detail)
                {
                    // Only YES buys the challenges. Any other answer does nothing and spends no
                    // gems.
                    if (detail == Alert.YES)
                    {
                        mModel.BuyDekaron();
                    }
                });
        }

        private void OnBuySuccess(object data)
        {
            // The model's challenge count rises by 5 locally when the success event arrives, and
            // the labels are redrawn from it.
            mModel.mSuccessCount += 5;
            ShowInfo();
        }

        private void OnBattleFinish(object data)
        {
            // The handler does not check which battle finished, and asks for the whole arena again
            // so the rank, opponents and count come from the server.
            mModel.OpenArenaView();
        }
    }
}
