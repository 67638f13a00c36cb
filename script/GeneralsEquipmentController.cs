using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Generals tab 0: the hero heads (click selects, clicking the selected one opens GeneralsHeroPopup),
    /// the selected hero's level, power and worn gear.
    /// </summary>
    public class GeneralsEquipmentController
    {
        private global::GeneralsEquipmentController view;
        private GeneralsModel mModel;
        private GlobalModel mGlobalModel;
        private UIListContent mHeadList;
        private UILabel mLblName, mLblLevel, mLblPower, mLblEquip;

        public GeneralsEquipmentController(global::GeneralsEquipmentController view)
        {
            this.view = view;
        }

        public void Start()
        {
            InitView();
            InitEvent();
            UpdateHeroInfo();

            // During the guide, this tells the guide model that the equipment tab was opened.
            if (GlobalModel.GetUser().isGuide)
            {
                ModelManager.GetModel<GuideModel>().NotifyAnObserver("OpenEquip");
            }
        }

        private void InitView()
        {
            mModel = ModelManager.GetModel<GeneralsModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mHeadList = UnityHelper.Get<UIListContent>(view.transform, "HeadScrollView/ListContent");
            mHeadList.ItemRenderer = AssetManager.LoadAtModule("GeneralHeadItemRenderer", "Generals");
            for (int i = 0; i < mGlobalModel.mHeroCollection.Count; i++)
            {
                (mGlobalModel.mHeroCollection[i] as GeneralsItemValue).isDrag = false;
            }
            mHeadList.DataProvider = mGlobalModel.mHeroCollection;
            mLblName = UnityHelper.GetLabel(view.transform, "HeroInfo/LblName");
            mLblLevel = UnityHelper.GetLabel(view.transform, "HeroInfo/LblLevel");
            mLblPower = UnityHelper.GetLabel(view.transform, "HeroInfo/LblPower");
            mLblEquip = UnityHelper.GetLabel(view.transform, "HeroInfo/LblEquip");
            UnityHelper.GetLabel(view.transform, "BtnDetail/Label").text = XmlModel.GetLanguage("generalsHeroPopu_info");
        }

        private void InitEvent()
        {
            mHeadList.eventHandler = OnClickHead;
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "BtnDetail").onClick, () => OpenHeroDetail(null));
            mModel.AddObserver("OpenHeroDetail", OpenHeroDetail);
            mModel.AddObserver("Update_hero_runes_info", UpdateHeroInfo);
            mModel.AddObserver("DownHero", UpdateHeroInfo);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("OpenHeroDetail", OpenHeroDetail);
            mModel.RemoveObserver("Update_hero_runes_info", UpdateHeroInfo);
            mModel.RemoveObserver("DownHero", UpdateHeroInfo);
        }

        private void OnClickHead(string type, object data)
        {
            if (type == "clickHead")
            {
                mModel.UpdateSelected(data as GeneralsItemValue);
                UpdateHeroInfo();
            }
        }

        private void OpenHeroDetail(object data)
        {
            if (mGlobalModel.selectHero != null)
            {
                global::GeneralsHeroPopup.Show(mModel.mCurHeroItem, mGlobalModel.selectHero, null, true, OnHeroPopup);
            }
        }

        private void OnHeroPopup(object data)
        {
            UpdateHeroInfo();
        }

        private void UpdateHeroInfo(object data = null)
        {
            GeneralsItemValue hero = mGlobalModel.selectHero;
            if (hero == null || mGlobalModel.GetHeroByHeroid(hero.hero.hero_id) == null)
            {
                mLblName.text = mLblLevel.text = mLblPower.text = mLblEquip.text = string.Empty;
                return;
            }
            mModel.mCurHeroItem = mGlobalModel.GetItemByHeroID(hero.hero.hero_id);
            XmlHero xml = XmlModel.Get<XmlHero>(hero.hero.hero_id);
            mLblName.text = xml != null ? xml.name : hero.hero.hero_id.ToString();
            mLblLevel.text = "Lv." + hero.hero.level;
            mLblPower.text = XmlModel.GetLanguage("generalsHeroPopu_power") + Power(hero);
            List<string> names = new List<string>();
            for (int i = 0; i < mModel.mCurHeroItem.Count; i++)
            {
                names.Add(mModel.mCurHeroItem[i].item_name);
            }
            mLblEquip.text = string.Join(", ", names.ToArray());
        }

        /// <summary>The hero's power as the lineup counts it (GlobalModel.setAllPower, one hero).</summary>
        internal static int Power(GeneralsItemValue value)
        {
            GlobalModel global = ModelManager.GetModel<GlobalModel>();
            HeroValue hero = value.hero;
            XmlHero xml = XmlModel.Get<XmlHero>(hero.hero_id);
            XmlSkill skill = XmlModel.Get<XmlSkill>(hero.skill_id);
            int talents = string.IsNullOrEmpty(hero.talent_id_arr) ? 0 : hero.talent_id_arr.Split('_').Length;
            float[] runes = global.FuWens != null ? global::GeneralsRunesController.HeroRunesAttributeAdd(hero.hero_id) : new float[10];
            return MathSLG.Power(global.GetAllDataTypeNum(hero), xml != null ? xml.att_typeid : 0, skill != null ? skill.quality_lv : 0,
                hero.skill_lv, talents, global.SpecailTalentNum(value), global.HeroHasSkillNums(hero.hero_id), runes[9]);
        }
    }
}
