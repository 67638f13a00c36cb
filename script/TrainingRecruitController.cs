/*
 * Shows the troop count against the cap for the current training-ground level, the price of the
 * amount typed, and the levy count. Recruiting validates the amount before it asks the model, and
 * levying is refused while a cooldown runs. Start subscribes to the recruit and levy answers and
 * to resource updates, and each of these redraws through OnUpdate, which also recomputes the
 * price. Every figure comes from the XmlArena row keyed by the city's training level.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Training ground tab "recruit": troops now and the ground's cap (XmlArena.mercenaries), the
    /// gold cost of a number of troops (XmlArena.conscript per soldier); recruiting checks the
    /// number, the cap and the gold before it asks the server (8,7). The free levy (8,6) has a cooldown.
    /// </summary>
    public class TrainingRecruitController
    {
        private global::TrainingRecruitController mView;
        private TrainingModel mModel;
        private GlobalModel mGlobalModel;
        private CityModel mCityModel;
        private UIInput mInput;
        private UILabel mLblArmy;
        private UILabel mLblCost;
        private UILabel mLblLevy;

        public TrainingRecruitController(global::TrainingRecruitController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<TrainingModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mCityModel = ModelManager.GetModel<CityModel>();
            mModel.AddObserver("ZhengBing", OnRecruited);
            mModel.AddObserver("RescuitBing", OnLevied);
            mGlobalModel.AddObserver("UpdateResource", OnUpdate);
            InitView();
            OnUpdate(null);
        }

        private void InitView()
        {
            Transform t = mView.transform;
            mLblArmy = UnityHelper.GetLabel(t, "lbArmy");
            mLblCost = UnityHelper.GetLabel(t, "lbCost");
            mLblLevy = UnityHelper.GetLabel(t, "lbLevy");
            mInput = UnityHelper.Get<UIInput>(t, "Input");
            EventDelegate.Add(mInput.onChange, OnUpdateCost);
            UnityHelper.GetLabel(t, "btnRecruit/Label").text = XmlModel.GetLanguage("city_zhengbing");
            UnityHelper.GetLabel(t, "btnLevy/Label").text = XmlModel.GetLanguage("arena_yibing");
            EventDelegate.Add(UnityHelper.GetButton(t, "btnRecruit").onClick, OnClickRecruit);
            EventDelegate.Add(UnityHelper.GetButton(t, "btnLevy").onClick, OnClickLevy);
        }

        private XmlArena Arena
        {
            // Looked up on each use, so the values follow the current trainingLevel.
            get { return XmlModel.Get<XmlArena>(mCityModel.trainingLevel); }
        }

        private int Number
        {
            get
            {
                int num;
                // Empty or non-numeric input counts as 0.
                return int.TryParse(mInput.value, out num) ? num : 0;
            }
        }

        private int Cost(int num)
        {
            // Rounded up: 7 soldiers at 1.5 each give 10.5, which becomes 11.
            return Mathf.CeilToInt(num * Arena.conscript);
        }

        private void OnUpdate(object data)
        {
            UserValue user = GlobalModel.GetUser();
            mLblArmy.text = string.Format(XmlModel.GetLanguage("training_army"), user.army_num, Arena.mercenaries);
            ResultCollectionArmyValue levy = mGlobalModel.ZhengValue;
            // Shows 8 minus proc_num, so a proc_num of 3 shows 5; the label stays blank until levy
            // data exists.
            mLblLevy.text = levy == null ? string.Empty : string.Format(XmlModel.GetLanguage("training_levy"), 8 - levy.proc_num);
            OnUpdateCost();
        }

        private void OnUpdateCost()
        {
            mLblCost.text = string.Format(XmlModel.GetLanguage("training_cost"), Cost(Number));
        }

        private void OnClickRecruit()
        {
            int num = Number;
            UserValue user = GlobalModel.GetUser();
            // Checks run in this order: a positive amount, room under the cap, then the price
            // against silver. The cap message gives the room left, so a cap of 500 with 420 troops
            // says 80.
            if (num <= 0)
                LabelAlert.Show(XmlModel.GetLanguage("training_input"));
            else if (user.army_num + num > Arena.mercenaries)
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("training_max"), Arena.mercenaries - user.army_num));
            else if (Cost(num) > user.silver)
                LabelAlert.Show(XmlModel.GetLanguage("training_nogold"));
            else
                mModel.requestZheng(num);
        }

        private void OnClickLevy()
        {
            ResultCollectionArmyValue levy = mGlobalModel.ZhengValue;
            // No levy data counts as no cooldown.
            if (levy != null && levy.coldtime > 0)
                LabelAlert.Show(XmlModel.GetLanguage("8_11"));
            else
                mModel.requestRescuit();
        }

        private void OnRecruited(object data)
        {
            LabelAlert.Show(string.Format(XmlModel.GetLanguage("training_ok"), data));
            // Clearing the input before the redraw brings the price back to that of 0 troops.
            mInput.value = string.Empty;
            OnUpdate(null);
        }

        private void OnLevied(object data)
        {
            // The answer is stored before SetZhengTime runs and before the redraw reads proc_num
            // from it.
            mGlobalModel.ZhengValue = data as ResultCollectionArmyValue;
            mGlobalModel.SetZhengTime();
            LabelAlert.Show(XmlModel.GetLanguage("city_zheng"));
            OnUpdate(null);
        }

        public void OnDestroy()
        {
            // The three observers are added together in Start, so one null check covers removing
            // all of them.
            if (mModel != null)
            {
                mModel.RemoveObserver("ZhengBing", OnRecruited);
                mModel.RemoveObserver("RescuitBing", OnLevied);
                mGlobalModel.RemoveObserver("UpdateResource", OnUpdate);
            }
        }
    }
}
