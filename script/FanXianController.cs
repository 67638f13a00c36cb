/*
 * Drives the summon altar through FanXianModel request and reply events. Start fetches the models,
 * builds the labels, subscribes, shows silver and gold at once, and asks for the view. Replies
 * come back through observers. The view info and force-summon replies carry the current star
 * straight to OnStar. The single-summon reply shows the award and then the new star. The
 * ten-summon reply opens the result popup and asks for the view again. mStar holds the star last
 * reported. All three buttons check it, and the summon buttons do nothing until a star has
 * arrived. OnDestroy removes the same five observers that InitEvent adds.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The FanXian altar (genuine energy summons): the five immortals (XmlSummonProbability by summon_level), the one
    /// answering now (the server's cur_star) marked. Summon pays its price in silver for one skill book (25,3), after
    /// which the next immortal may answer; Summon x10 pays ten prices (25,4), FanXianSummonsPopup shows the books kept
    /// and those sold, and the altar starts over (its view is asked again); the force summon pays gems to call the
    /// fourth immortal at once (25,2).
    /// </summary>
    public class FanXianController
    {
        /// <summary>
        /// Number of summons the ten button checks silver for: ten times the current star's price.
        /// </summary>
        private const int TIMES = 10;
        /// <summary>
        /// Star the force summon jumps to; the force button is refused at this star or above.
        /// </summary>
        private const int FORCE_STAR = 4;
        /// <summary>
        /// Gold cost of the force summon, shown on its button and compared with the user's gold.
        /// </summary>
        private const int FORCE_GEMS = 200;

        private global::FanXianController mView;
        private FanXianModel mModel;
        private GlobalModel mGlobalModel;
        private UILabel mLblNow;
        private UILabel mLblInfo;
        private UILabel mLblRes;
        /// <summary>
        /// Zero until the first star reply; later 1 to 5, the XmlSummonProbability id of the
        /// immortal answering now.
        /// </summary>
        private int mStar;

        public FanXianController(global::FanXianController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FanXianModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            InitView();
            InitEvent();
            // Fills the silver and gold label before any UpdateResource event arrives; the handler
            // ignores its argument, so null is fine.
            OnUpdateResource(null);
            mModel.ResquestOpenView();
        }

        private void InitView()
        {
            mView.HideTab();
            mView.title = XmlModel.GetLanguage("fanxian_title");
            // Rows 1 to 5 of XmlSummonProbability name the five level labels; a missing row leaves
            // its label empty.
            for (int i = 1; i <= 5; i++)
            {
                XmlSummonProbability xml = XmlModel.Get<XmlSummonProbability>(i);
                UnityHelper.GetLabel(mView.transform, "View/Levels/Level" + i).text = xml == null ? string.Empty : xml.summon_scene;
            }
            mLblNow = UnityHelper.GetLabel(mView.transform, "View/LblNow");
            mLblInfo = UnityHelper.GetLabel(mView.transform, "View/LblInfo");
            mLblRes = UnityHelper.GetLabel(mView.transform, "View/LblRes");
            UnityHelper.GetLabel(mView.transform, "View/BtnOne/Label").text = XmlModel.GetLanguage("fanxian_one");
            UnityHelper.GetLabel(mView.transform, "View/BtnTen/Label").text = XmlModel.GetLanguage("fanxian_ten");
            // The force button's text names the FORCE_STAR immortal's scene and the gem price.
            UnityHelper.GetLabel(mView.transform, "View/BtnForce/Label").text = string.Format(XmlModel.GetLanguage("fanxian_force"),
                XmlModel.Get<XmlSummonProbability>(FORCE_STAR).summon_scene, FORCE_GEMS);
        }

        private void InitEvent()
        {
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "View/BtnOne").onClick, OnClickOne);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "View/BtnTen").onClick, OnClickTen);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "View/BtnForce").onClick, OnClickForce);
            mModel.AddObserver("GetViewInfo", OnStar);
            mModel.AddObserver("GetForceSummon", OnStar);
            mModel.AddObserver("GetOneSummon", OnOneSummon);
            mModel.AddObserver("GetMushSummon", OnMushSummon);
            mGlobalModel.AddObserver("UpdateResource", OnUpdateResource);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("GetViewInfo", OnStar);
            mModel.RemoveObserver("GetForceSummon", OnStar);
            mModel.RemoveObserver("GetOneSummon", OnOneSummon);
            mModel.RemoveObserver("GetMushSummon", OnMushSummon);
            mGlobalModel.RemoveObserver("UpdateResource", OnUpdateResource);
        }

        /// <summary>The immortal answering now: marked, named, its price, chance and books.</summary>
        private void OnStar(object data)
        {
            // The payload must be a boxed int, as the view info, force summon and single-summon
            // replies pass it.
            mStar = (int)data;
            // The star is also stored on the model as curStarCache, which OnMushSummon resets to
            // 0.
            mModel.curStarCache = mStar;
            for (int i = 1; i <= 5; i++)
            {
                // Only the level whose number equals the current star shows its Select marker.
                UnityHelper.GetObject(mView.transform, "View/Levels/Level" + i + "/Select").SetActive(i == mStar);
            }
            XmlSummonProbability xml = XmlModel.Get<XmlSummonProbability>(mStar);
            string books = string.Empty;
            // rewards is a '|'-separated list of item ids whose names are joined with ", ". For
            // example, two ids give "NameA, NameB", and one id gives just its name.
            foreach (string id in xml.rewards.Split('|'))
            {
                books += (books == string.Empty ? string.Empty : ", ") + XmlModel.Get<XmlEquip>(id).item_name;
            }
            mLblNow.text = string.Format(XmlModel.GetLanguage("fanxian_now"), xml.summon_scene);
            mLblInfo.text = string.Format(XmlModel.GetLanguage("fanxian_info"), xml.price, xml.good_probability, books);
        }

        private void OnUpdateResource(object data)
        {
            mLblRes.text = string.Format(XmlModel.GetLanguage("fanxian_res"), GlobalModel.GetUser().silver, GlobalModel.GetUser().gold);
        }

        /// <summary>The silver of `times` summons at the immortal answering now, or the shortfall told.</summary>
        private bool CanPay(int times)
        {
            // The cost is the current star's price times the count. For example, a price of 5000
            // with times 10 needs 50000 silver. Anything above the user's silver shows the
            // localized shortfall with that total.
            int cost = XmlModel.Get<XmlSummonProbability>(mStar).price * times;
            if (cost > GlobalModel.GetUser().silver)
            {
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("fanxian_nosilver"), cost));
                return false;
            }
            return true;
        }

        private void OnClickOne()
        {
            // mStar > 0 means a star reply has arrived, and CanPay needs that star's price row.
            if (mStar > 0 && CanPay(1)) mModel.ResquestSummonOneView();
        }

        private void OnClickTen()
        {
            if (mStar > 0 && CanPay(TIMES)) mModel.ResquestSummonMushView();
        }

        private void OnClickForce()
        {
            // At the fourth immortal or above there is nothing to force, and the alert names the
            // immortal answering now.
            if (mStar >= FORCE_STAR)
            {
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("fanxian_forced"), XmlModel.Get<XmlSummonProbability>(mStar).summon_scene));
            }
            else if (GlobalModel.GetUser().gold < FORCE_GEMS)
            {
                LabelAlert.Show(XmlModel.GetLanguage("com_nogem"));
            }
            else
            {
                mModel.ResquestForceSummonView();
            }
        }

        private void OnOneSummon(object data)
        {
            GenuineEnergyCallOneValue value = data as GenuineEnergyCallOneValue;
            // A reply without an award skips the alert and only moves the altar to the returned
            // star.
            if (value.award != null)
            {
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("fanxian_got"), XmlModel.Get<XmlEquip>(value.award.id).item_name, value.award.num));
            }
            // cur_star is passed as object, so it reaches OnStar boxed and the int cast there
            // holds.
            OnStar(value.cur_star);
        }

        /// <summary>Ten summons leave the altar at its first immortal: the view is asked again.</summary>
        private void OnMushSummon(object data)
        {
            FanXianSummonsPopup.Show(data as GenuineEnergyCallMushValue);
            // The cached star is zeroed before the view is requested again; the GetViewInfo reply
            // then sets the real star through OnStar.
            mModel.curStarCache = 0;
            mModel.ResquestOpenView();
        }
    }
}
