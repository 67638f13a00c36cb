/*
 * Shows the selected hero's skill name and level, and allows breakthrough only for hero ids the
 * server sends. Start asks for that list through OpenSkillView, and the reply fills mReady. Each
 * SkillTuFei reply writes the new skill onto the selected hero, removes it from mReady and asks
 * for the list again. Clicking a head changes the selected hero and redraws.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Generals tab 3: the selected hero's skill. Break through (HeroUp) only for the heroes the server
    /// lists as ready (OpenSkillView); learn from a skill book (GeneralsEqulityPopup, ItemLearn). A
    /// SkillTuFei reply [skill_id, skill_lv, skill_exp] updates the hero.
    /// </summary>
    public class GeneralsSkillController
    {
        private global::GeneralsSkillController view;
        private GeneralsModel mModel;
        private GlobalModel mGlobalModel;
        private UIListContent mHeadList;
        private UILabel mLblName, mLblSkill, mLblLevel;
        /// <summary>
        /// Hero ids that may break through; empty until the first OpenSkillView reply.
        /// </summary>
        private List<int> mReady = new List<int>();

        public GeneralsSkillController(global::GeneralsSkillController view)
        {
            this.view = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<GeneralsModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mHeadList = UnityHelper.Get<UIListContent>(view.transform, "HeadScrollView/ListContent");
            mHeadList.ItemRenderer = AssetManager.LoadAtModule("GeneralHeadItemRenderer", "Generals");
            mHeadList.DataProvider = mGlobalModel.mHeroCollection;
            mHeadList.eventHandler = OnClickHead;
            mLblName = UnityHelper.GetLabel(view.transform, "Skill/LblName");
            mLblSkill = UnityHelper.GetLabel(view.transform, "Skill/LblSkill");
            mLblLevel = UnityHelper.GetLabel(view.transform, "Skill/LblLevel");
            UnityHelper.GetLabel(view.transform, "BtnUp/Label").text = XmlModel.GetLanguage("generalsHeroPopu_tupo");
            UnityHelper.GetLabel(view.transform, "BtnBook/Label").text = XmlModel.GetLanguage("generalsHeroPopu_learn");
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "BtnUp").onClick, OnClickUp);
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "BtnBook").onClick, () => GeneralsEqulityPopup.Show(null));
            mModel.AddObserver("OpenSkillView", OnOpenSkillView);
            mModel.AddObserver("SkillTuFei", OnSkillTuFei);
            // Draws with current data first, then requests the ready list, whose reply redraws
            // again.
            UpdateSkill();
            mModel.OpenSkillView();
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("OpenSkillView", OnOpenSkillView);
            mModel.RemoveObserver("SkillTuFei", OnSkillTuFei);
        }

        private void OnClickHead(string type, object data)
        {
            // Compares references, so clicking the head that is already selected does nothing.
            if (type == "clickHead" && data != mGlobalModel.selectHero)
            {
                mModel.UpdateSelected(data as GeneralsItemValue);
                UpdateSkill();
            }
        }

        private void OnOpenSkillView(object data)
        {
            // A null or non-int[] reply leaves no hero ready.
            mReady = new List<int>((data as int[]) ?? new int[0]);
            UpdateSkill();
        }

        private void OnClickUp()
        {
            if (mGlobalModel.selectHero == null)
            {
                return;
            }
            // Checked against the last list received, so a hero not in it is refused before any
            // request is sent.
            if (!mReady.Contains(mGlobalModel.selectHero.hero.hero_id))
            {
                LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_notupo"));
                return;
            }
            mModel.HeroUp(mGlobalModel.selectHero.hero.hero_id);
        }

        private void OnSkillTuFei(object data)
        {
            int[] skill = data as int[];
            // A short or missing reply changes no hero but still re-requests the list and redraws.
            if (skill != null && skill.Length >= 3 && mGlobalModel.selectHero != null)
            {
                HeroValue hero = mGlobalModel.selectHero.hero;
                hero.skill_id = skill[0];
                hero.skill_lv = skill[1];
                hero.skill_exp = skill[2];
                // The hero stays out of the ready list until a new OpenSkillView reply includes
                // it.
                mReady.Remove(hero.hero_id);
            }
            mModel.OpenSkillView();
            UpdateSkill();
        }

        private void UpdateSkill()
        {
            GeneralsItemValue value = mGlobalModel.selectHero;
            if (value == null)
            {
                // With no selected hero the labels keep what they showed before.
                return;
            }
            XmlHero hero = XmlModel.Get<XmlHero>(value.hero.hero_id);
            XmlSkill skill = XmlModel.Get<XmlSkill>(value.hero.skill_id);
            mLblName.text = hero.name;
            mLblSkill.text = skill != null ? skill.name : string.Empty;
            // For skill_lv 3 and skill_exp 120 this shows "Lv.3 (120)".
            mLblLevel.text = "Lv." + value.hero.skill_lv + " (" + value.hero.skill_exp + ")";
        }
    }
}
