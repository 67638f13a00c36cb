using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The stamina meal: (26,28) says whether the kitchen is open now; Eat sends (26,29) and shows
    /// the stamina gained. Outside meal time Eat only shows the game's message.
    /// </summary>
    public class ActivityEatChickenView : ActivityTabView
    {
        private bool mCanEat;

        public ActivityEatChickenView(global::ActivityEatChickenView view) : base(view, "GetEatChicken", "GetEatChickenSuccess")
        {
        }

        protected override void Init()
        {
            UIButton btnEat = UnityHelper.GetButton(mView.transform, "btnEat");
            UnityHelper.GetLabel(btnEat.transform, "Label").text = XmlModel.GetLanguage("activity_eat");
            EventDelegate.Add(btnEat.onClick, OnEat);
        }

        protected override void Open()
        {
            mModel.RequestGetEatChicken();
        }

        protected override void OnInfo(object data)
        {
            PresultGetOrderValue value = data as PresultGetOrderValue;
            mCanEat = value.get == 1;
            SetInfo(value.time_str, value.active_desc);
        }

        private void OnEat()
        {
            AudioManager.PlayButtonSound();
            if (!mCanEat)
            {
                LabelAlert.Show(XmlModel.GetLanguage("activity_eat_closed"));
                return;
            }
            mModel.EatChicken();
        }

        protected override void OnDone(object addorder)
        {
            mCanEat = false;
            UserValue user = GlobalModel.GetUser();
            user.orders += (int)addorder;
            // The top bar follows the resource update, as after a pushed resource.
            ModelManager.GetModel<GlobalModel>().NotifyAnObserver("UpdateResource", new[] { new PushResourceValue { type = "orders", value = user.orders } });
            LabelAlert.Show(string.Format(XmlModel.GetLanguage("activity_eat_done"), addorder));
        }
    }
}
