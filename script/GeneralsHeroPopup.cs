/*
 * Backs the hero detail popup. The view hands in the hero and its worn items, then CommitData
 * builds the controls once and redraws name, quality, level and power on every call. Dismissal is
 * refused for a hero in the lineup or serving as counsellor; otherwise it is confirmed and sent to
 * the model. The DownHero reply strips the hero's gear, removes it from the global lists and
 * closes. Close drops the observer and passes the hero to the view's callback, which the equipment
 * tab uses to redraw.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Hero details: name, level, power, talents (GeneralsTalentManagePopup) and dismissing the hero
    /// (the gear is put on in the heroes tab, GeneralsEquipmentController).
    /// </summary>
    public class GeneralsHeroPopup
    {
        private global::GeneralsHeroPopup view;
        private GeneralsModel mModel;
        private GlobalModel mGlobalModel;
        private GeneralsItemValue mHero;
        private List<ItemValue> mCurItem;
        private UILabel mLblName, mLblLevel, mLblPower;
        /// <summary>
        /// Guards the one-time setup, so repeated CommitData calls do not add the button handlers
        /// and the observer a second time.
        /// </summary>
        private bool mIsInit;

        public GeneralsHeroPopup(global::GeneralsHeroPopup view)
        {
            this.view = view;
        }

        public void HeroData(GeneralsItemValue value)
        {
            mHero = value;
        }

        public void SetCurHeroItem(List<ItemValue> value)
        {
            mCurItem = value;
        }

        public void CommitData()
        {
            if (!mIsInit)
            {
                mIsInit = true;
                InitView();
                InitEvent();
            }
            UpdateView();
        }

        private void InitView()
        {
            mModel = ModelManager.GetModel<GeneralsModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mLblName = UnityHelper.GetLabel(view.transform, "LblName");
            mLblLevel = UnityHelper.GetLabel(view.transform, "LblLevel");
            mLblPower = UnityHelper.GetLabel(view.transform, "LblPower");
            UnityHelper.GetLabel(view.transform, "BtnFire/Label").text = XmlModel.GetLanguage("generalsHeroPopu_fire");
            UnityHelper.GetLabel(view.transform, "BtnTalent/Label").text = XmlModel.GetLanguage("generalsHeroPopu_talent");
            // The dismiss button only shows when the view asks for it; the equipment tab passes
            // true.
            UnityHelper.GetObject(view.transform, "BtnFire").SetActive(view.isShowFire);
        }

        private void InitEvent()
        {
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "BtnFire").onClick, OnClickFire);
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "BtnTalent").onClick, () => global::GeneralsTalentManagePopup.Show(mHero, null));
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnClose").onClick, Close);
            mModel.AddObserver("DownHero", OnDownHero);
        }

        private void Close()
        {
            // Removed here because both the close button and a dismissal end in this method.
            mModel.RemoveObserver("DownHero", OnDownHero);
            PopupManager.RemovePopup(view.gameObject, true);
            if (view.eventHandler != null)
            {
                view.eventHandler(mHero);
            }
        }

        private void UpdateView()
        {
            XmlHero xml = XmlModel.Get<XmlHero>(mHero.hero.hero_id);
            // The quality text is taken from XmlHero.QUALITY, indexed by quality_id.
            mLblName.text = xml.name + " " + XmlHero.QUALITY[mHero.hero.quality_id];
            mLblLevel.text = "Lv." + mHero.hero.level;
            mLblPower.text = XmlModel.GetLanguage("generalsHeroPopu_power") + GeneralsEquipmentController.Power(mHero);
        }

        private void OnClickFire()
        {
            // A hero that is on the lineup or has is_counsellor above 0 is refused with a message
            // and no request.
            if (mHero.isOn || mHero.hero.is_counsellor > 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_nofire"));
                return;
            }
            Alert.Show(XmlModel.GetLanguage("generalsHeroPopu_fireask"), XmlModel.GetLanguage("com_tips"), Alert.YES | Alert.NO, null, (uint detail) =>
            {
                if (detail == Alert.YES)
                {
                    mModel.FireHero(mHero.hero.hero_id);
                }
            });
        }

        /// <summary>The dismissed hero leaves the lists; its gear goes back to the bag.</summary>
        private void OnDownHero(object data)
        {
            int heroId = mHero.hero.hero_id;
            // Gear is released first so that no item keeps the id of a hero that has been removed.
            for (int i = 0; i < mGlobalModel.Items.Count; i++)
            {
                if (mGlobalModel.Items[i].hero_id == heroId)
                {
                    mGlobalModel.Items[i].hero_id = 0;
                }
            }
            // GetHeroByHeroid runs before this removal, so it still finds the entry.
            mGlobalModel.Heros.Remove(mGlobalModel.GetHeroByHeroid(heroId));
            mGlobalModel.HeroValue.RemoveAll(h => h.hero_id == heroId);
            // Clearing the selection makes the equipment tab blank its panel on its next redraw.
            mGlobalModel.selectHero = null;
            mGlobalModel.SetAllHeroList();
            Close();
        }
    }
}
