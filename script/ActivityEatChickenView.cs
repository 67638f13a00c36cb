using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The stamina meal: (26,28) says whether the kitchen is open now; Eat sends (26,29) and shows
    /// the stamina gained. Outside meal time Eat only shows the game's message.
    /// </summary>
    public class ActivityEatChickenView
    {
        private global::ActivityEatChickenView mView;
        private ActivityModel mModel;
        private bool mCanEat;

        public ActivityEatChickenView(global::ActivityEatChickenView view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<ActivityModel>();
            UIButton btnEat = UnityHelper.GetButton(mView.transform, "btnEat");
            UnityHelper.GetLabel(btnEat.transform, "Label").text = XmlModel.GetLanguage("activity_eat");
            EventDelegate.Add(btnEat.onClick, OnEat);
            mModel.AddObserver("GetEatChicken", OnInfo);
            mModel.AddObserver("GetEatChickenSuccess", OnEaten);
            mModel.RequestGetEatChicken();
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("GetEatChicken", OnInfo);
            mModel.RemoveObserver("GetEatChickenSuccess", OnEaten);
        }

        private void OnInfo(object data)
        {
            PresultGetOrderValue value = data as PresultGetOrderValue;
            mCanEat = value.get == 1;
            UnityHelper.GetLabel(mView.transform, "lbTime").text = value.time_str;
            UnityHelper.GetLabel(mView.transform, "lbDesc").text = value.active_desc;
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

        private void OnEaten(object addorder)
        {
            mCanEat = false;
            GlobalModel.GetUser().orders += (int)addorder;
            LabelAlert.Show(string.Format(XmlModel.GetLanguage("activity_eat_done"), addorder));
        }
    }
}
