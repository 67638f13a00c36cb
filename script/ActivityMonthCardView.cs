/*
 * Month-card tab. Init hooks the claim button and the reward list's renderer, Open asks for the
 * card state, and OnInfo keeps that state in mValue to draw the days left, the daily rewards and
 * the button. A claim sends the request. On success, OnDone pops the rewards kept from the last
 * state and asks for the state again.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Month card: days left and the daily reward; Claim (28,3) once a day while the card runs.
    /// </summary>
    public class ActivityMonthCardView : ActivityTabView
    {
        /// <summary>
        /// The last OpenMonthCard reply. OnDone reads its rewards, so a claim relies on OnInfo
        /// having run first.
        /// </summary>
        private MonthCardValue mValue;
        private UIButton mBtnGet;

        public ActivityMonthCardView(global::ActivityMonthCardView view) : base(view, "OpenMonthCard", "GetMonthCardAward")
        {
        }

        protected override void Init()
        {
            mBtnGet = UnityHelper.GetButton(mView.transform, "btnGet");
            EventDelegate.Add(mBtnGet.onClick, OnGet);
            UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/ListContent").ItemRenderer = AssetManager.LoadAtControls("ItemItemRender");
        }

        protected override void Open()
        {
            mModel.RequestOpenMonthCard();
        }

        protected override void OnInfo(object data)
        {
            mValue = data as MonthCardValue;
            // A card counts only when it is bought (Buy_status 1) and has days left; Buy_status 1
            // with Left_day 0 shows the no-card text.
            bool hasCard = mValue.Buy_status == 1 && mValue.Left_day > 0;
            UnityHelper.GetLabel(mView.transform, "lbDays").text = hasCard
                ? string.Format(XmlModel.GetLanguage("activity_monthcard"), mValue.Left_day) : XmlModel.GetLanguage("activity_monthcard_none");
            ListCollection rewards = new ListCollection();
            // A null reward array draws an empty list.
            foreach (CommonRewardValue reward in mValue.Comm_reward ?? new CommonRewardValue[0])
            {
                rewards.Add(reward);
            }
            UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/ListContent").DataProvider = rewards;
            UnityHelper.GetLabel(mBtnGet.transform, "Label").text = XmlModel.GetLanguage(mValue.Is_get == 1 ? "activity_get" : "activity_canget");
            // Enabled only for a running card that is not yet claimed (Is_get 0); the label reads
            // claimed only when Is_get is 1.
            mBtnGet.isEnabled = hasCard && mValue.Is_get == 0;
        }

        private void OnGet()
        {
            AudioManager.PlayButtonSound();
            mModel.RequestGetMonthCardAward();
        }

        protected override void OnDone(object data)
        {
            // Shows the rewards from the state drawn before the claim, then asks for the new state
            // so the button is redrawn.
            RewardPopup.Show(mValue.Comm_reward, XmlModel.GetLanguage("com_getreward"));
            mModel.RequestOpenMonthCard();
        }
    }
}
