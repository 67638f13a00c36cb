/*
 * Seven-day tab. OnInfo wraps each day of the reply in a DaySevenListData, picks one day and draws
 * it through OnSelect, which marks the chosen day, lists its rewards and sets the button.
 * mSelected keeps the chosen day across replies, so a redraw stays on the same day. A claim sends
 * the selected day, and OnDone pops that day's rewards.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Seven-day login: a button per day (reached, claimed), the chosen day's rewards and Claim
    /// (26,27){day}; the claim reply redraws the days and the rewards pop up.
    /// </summary>
    public class ActivitySevenView : ActivityTabView
    {
        private UIListContent mDays;
        private UIListContent mRewards;
        private UIButton mBtnGet;
        /// <summary>
        /// The day last chosen. It is null until the first OnSelect; after that it holds the reply
        /// value for that day and is matched by day number against later replies.
        /// </summary>
        private DaySevenListValue mSelected;

        public ActivitySevenView(global::ActivitySevenView view) : base(view, "OpenSeven", "GetSeven")
        {
        }

        protected override void Init()
        {
            mDays = UnityHelper.Get<UIListContent>(mView.transform, "Days/ListContent");
            mDays.ItemRenderer = AssetManager.LoadAtModule("item/ActivitySevenItemRenderer", "Activity");
            mDays.eventHandler = OnSelect;
            mRewards = UnityHelper.Get<UIListContent>(mView.transform, "Rewards/ListContent");
            mRewards.ItemRenderer = AssetManager.LoadAtControls("ItemItemRender");
            mBtnGet = UnityHelper.GetButton(mView.transform, "btnGet");
            EventDelegate.Add(mBtnGet.onClick, OnGet);
        }

        protected override void Open()
        {
            mModel.RequestOpenSeven();
        }

        protected override void OnInfo(object data)
        {
            ResultDaySevenListValue value = data as ResultDaySevenListValue;
            SetInfo(value.time_str, value.active_desc);
            ListCollection days = new ListCollection();
            DaySevenListData first = null;
            foreach (DaySevenListValue day in value.listValue)
            {
                DaySevenListData item = new DaySevenListData { value = day };
                // After an earlier choice, the day with the same number is chosen; otherwise it is
                // the first day whose flag is not 2. Example: with no choice yet, flags 2, 2, 1, 0
                // select the third day.
                bool chosen = mSelected != null ? mSelected.day == day.day : first == null && day.flag != 2;
                // first keeps only the earliest match.
                if (chosen && first == null)
                {
                    first = item;
                }
                days.Add(item);
            }
            mDays.DataProvider = days;
            // If no day matches, for example when every flag is 2 or the earlier day is no longer
            // listed, the first row is chosen.
            OnSelect("clickItem", first ?? days[0]);
        }

        private void OnSelect(string type, object data)
        {
            DaySevenListData item = data as DaySevenListData;
            // Only rows whose selected state changes are updated in the list.
            foreach (DaySevenListData day in mDays.DataProvider)
            {
                if (day.isSelected != (day == item))
                {
                    day.isSelected = day == item;
                    mDays.DataProvider.UpdateItem(day);
                }
            }
            // The day value is kept, not the wrapper, because OnInfo rebuilds the wrappers on
            // every reply.
            mSelected = item.value;
            ListCollection rewards = new ListCollection();
            foreach (CommonRewardValue reward in mSelected.award)
            {
                rewards.Add(reward);
            }
            mRewards.DataProvider = rewards;
            UnityHelper.GetLabel(mBtnGet.transform, "Label").text = XmlModel.GetLanguage(mSelected.flag == 2 ? "activity_get" : "activity_canget");
            // Flag 1 is the only claimable state. Flag 2 reads as claimed, and any other value
            // shows the claim text with the button off.
            mBtnGet.isEnabled = mSelected.flag == 1;
        }

        private void OnGet()
        {
            AudioManager.PlayButtonSound();
            mModel.RequestGetSevenAward(mSelected.day);
        }

        protected override void OnDone(object data)
        {
            // Uses the award of the day selected when the reply arrives, which is the day just
            // claimed unless the selection changed in between.
            RewardPopup.Show(mSelected.award, XmlModel.GetLanguage("com_getreward"));
        }
    }
}
