/*
 * Fills the runes tab from GlobalModel.FuWens. UpdateData splits the runes by heroid into the bag
 * list and the worn list kept in GeneralsModel, which the runes popup also reads, then redraws the
 * selected hero. UpdataHeroInfo writes the ten stat rows, the power, the six slot icons and the
 * suit sprites onto the view.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Generals tab 5 (from the Runes open level): splits the runes into the bag and the worn ones, and shows
    /// the selected hero's ten stats with the runes' share, its six rune slots and its suits.
    /// </summary>
    public class GeneralsRunesController
    {
        private global::GeneralsRunesController view;

        public GeneralsRunesController(global::GeneralsRunesController view)
        {
            this.view = view;
        }

        public void UpdateData()
        {
            GeneralsModel model = view.mModel;
            // Missing rune data counts as no runes, so both lists are empty and the bag count is
            // 0.
            List<StoneFuInfoVOListValue> all = view.mGlobalModel.FuWens ?? new List<StoneFuInfoVOListValue>();
            model.mListAllRunes = all.FindAll(r => r.heroid == 0);
            model.mListAllEquipRunes = all.FindAll(r => r.heroid != 0);
            model.mBag_num = model.mListAllRunes.Count;
            if (view.mGlobalModel.selectHero != null)
            {
                UpdataHeroInfo(view.mGlobalModel.selectHero.hero);
            }
        }

        public void UpdataHeroInfo(HeroValue hero)
        {
            List<float> stats = view.mGlobalModel.GetAllDataTypeNum(hero);
            float[] runes = global::GeneralsRunesController.HeroRunesAttributeAdd(hero.hero_id);
            for (int i = 0; i < 10; i++)
            {
                view.mLblHeroInfo[i].text = XmlModel.GetLanguage(global::GeneralsRunesController.HeroAttribute[i]);
                // A stat list shorter than ten shows "0" for the missing rows.
                view.mLblHeroInfoNum[i].text = i < stats.Count ? stats[i].ToString() : "0";
                // Only positive bonuses show: the first nine are fractions shown as percents (0.05
                // gives "+5%"), while the tenth shows its raw value.
                view.mLblHeroInfoAdd[i].text = runes[i] > 0 ? "+" + (i < 9 ? Mathf.RoundToInt(runes[i] * 100) + "%" : runes[i].ToString()) : string.Empty;
            }
            // Power is computed for the selected hero, the same one UpdateData passes in.
            view.mLblFightingForce.text = XmlModel.GetLanguage("generalsHeroPopu_power") + GeneralsEquipmentController.Power(view.mGlobalModel.selectHero);
            view.mRunesSpr = new StoneFuInfoVOListValue[6];
            foreach (StoneFuInfoVOListValue rune in view.mGlobalModel.GetFuWenByHeroID(hero.hero_id))
            {
                XmlRunesEquip xml = XmlModel.Get<XmlRunesEquip>(rune.itemid);
                // runes_position runs 1..6 and picks the slot; a second rune at the same position
                // replaces the first.
                view.mRunesSpr[xml.runes_position - 1] = rune;
            }
            for (int i = 0; i < 6; i++)
            {
                view.mSprRunesIcon[i].SetActive(view.mRunesSpr[i] != null);
                view.mRunesIcon[i].spriteName = view.mRunesSpr[i] != null ? XmlModel.Get<XmlRunesEquip>(view.mRunesSpr[i].itemid).item_icon : string.Empty;
            }
            GeneralsRunesPopup.ShowSuits(view.mRunesSpr, view.mSprRunesSuit);
        }
    }
}
