/*
 * Updates the runes popup's widgets from state held by the popup and by GeneralsModel: the
 * selected hero's worn runes by slot, the bag list, the chosen rune's detail panel and the suit
 * sprites. The worn list is the one GeneralsRunesController.UpdateData filled, so that must have
 * run first. ShowSuits counts pieces per suit and is shared with the runes tab.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The scripted part of the runes popup: the hero's six slots, the bag list of one slot, the chosen rune's
    /// panel (equip, strengthen, sell) and the suits; the popup itself sends the requests.
    /// </summary>
    public class GeneralsRunesPopup
    {
        private global::GeneralsRunesPopup view;

        public GeneralsRunesPopup(global::GeneralsRunesPopup view)
        {
            this.view = view;
        }

        /// <summary>Lights one suit sprite per suit that has enough pieces among the runes.</summary>
        internal static void ShowSuits(StoneFuInfoVOListValue[] runes, UISprite[] suits)
        {
            Dictionary<int, int> pieces = new Dictionary<int, int>();
            // Empty slots are null and are skipped.
            foreach (StoneFuInfoVOListValue rune in runes)
            {
                if (rune != null)
                {
                    int suit = XmlModel.Get<XmlRunesEquip>(rune.itemid).belong_suit;
                    // Counts pieces per belong_suit; three runes of suit 4 give pieces[4] = 3.
                    pieces[suit] = pieces.ContainsKey(suit) ? pieces[suit] + 1 : 1;
                }
            }
            int n = 0;
            foreach (KeyValuePair<int, int> pair in pieces)
            {
                XmlRunesSuit xml = XmlModel.Get<XmlRunesSuit>(pair.Key);
                // A suit lights when its count reaches combination: with combination 2, pieces[4]
                // = 3 lights one sprite named suit_4; suits beyond the sprite array are dropped.
                if (xml != null && pair.Value >= xml.combination && n < suits.Length)
                {
                    suits[n].spriteName = "suit_" + pair.Key;
                    suits[n++].gameObject.SetActive(true);
                }
            }
            // Sprites left over are hidden, so a suit drawn for an earlier hero does not stay
            // visible.
            for (; n < suits.Length; n++)
            {
                suits[n].gameObject.SetActive(false);
            }
        }

        public void UpdataRunesInfoIcon()
        {
            view.mRunesEquip = new StoneFuInfoVOListValue[6];
            // Needs a selected hero; only the runes worn by that hero are placed.
            int heroId = view.mGlobalModel.selectHero.hero.hero_id;
            foreach (StoneFuInfoVOListValue rune in view.mModel.mListAllEquipRunes)
            {
                if (rune.heroid == heroId)
                {
                    // The slot index is runes_position - 1, so positions 1..6 fill indices 0..5.
                    view.mRunesEquip[XmlModel.Get<XmlRunesEquip>(rune.itemid).runes_position - 1] = rune;
                }
            }
            for (int i = 0; i < 6; i++)
            {
                view.mSprRunesIcon[i].SetActive(view.mRunesEquip[i] != null);
                view.mRunesIcon[i].spriteName = view.mRunesEquip[i] != null ? XmlModel.Get<XmlRunesEquip>(view.mRunesEquip[i].itemid).item_icon : string.Empty;
            }
        }

        public void UpdataItem(List<StoneFuInfoVOListValue> list)
        {
            ListCollection items = new ListCollection();
            foreach (StoneFuInfoVOListValue rune in list)
            {
                items.Add(rune);
            }
            view.mUIListContent.DataProvider = items;
        }

        public void UpdataRunesSuit()
        {
            // Uses the slots UpdataRunesInfoIcon filled, so that must run first.
            ShowSuits(view.mRunesEquip, view.mSprRunesSuit);
        }

        /// <summary>The chosen bag rune: name and level, suit, stats, stars, strengthen cost.</summary>
        public void UpdateRunesInfo()
        {
            StoneFuInfoVOListValue rune = view.mRunesItem;
            XmlRunesEquip xml = XmlModel.Get<XmlRunesEquip>(rune.itemid);
            XmlRunesSuit suit = XmlModel.Get<XmlRunesSuit>(xml.belong_suit);
            view.RunesInfo.SetActive(true);
            view.mEquipViewRunesIcon.Data = rune;
            view.mLblEquipViewRunesName.text = ColorConfig.QulityStr[xml.quality_id] + xml.item_name + "+" + rune.level + "[-]";
            view.mLblEquipViewRunesSuit.text = string.Format(XmlModel.GetLanguage("generalsHeroPopu_runes_suit_num"), suit.combination)
                + XmlModel.GetLanguage("generalsHeroPopu_runes_equip_info") + suit.suit_describe;
            view.mLblEquipViewRunesMain.text = XmlModel.GetLanguage("generalsHeroPopu_runes_main");
            XmlRunesAttribute main = XmlModel.Get<XmlRunesAttribute>(rune.att.main.attribute_type);
            view.mLblEquipViewRunesAttribute[0].text = XmlModel.GetLanguage(main.name);
            view.mLblEquipViewRunesAttribute[1].text = "+ " + rune.att.main.attribute_val / 10 + "%";
            view.SetStarPoint(view.mSprEquipViewStar, rune.star, view.mEquipViewRunesIcon.transform.localPosition.x);
            // Level 15 is treated as the top: no cost is computed, the max label shows and
            // strengthening is disabled.
            bool top = rune.level >= 15;
            int cost = top ? 0 : view.GetStrengthenCost(rune);
            view.mLblEquipViewMax.gameObject.SetActive(top);
            view.mLblEquipViewRunesStrengthenCostNum.gameObject.SetActive(!top);
            view.mLblEquipViewRunesStrengthenCostNum.text = cost.ToString();
            // Below the top, the button is enabled only while the user's silver covers the cost.
            view.mBtnEquipViewStrengthen.isEnabled = !top && GlobalModel.GetUser().silver >= cost;
        }

        public void EquipSuccess()
        {
            LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_on"));
        }

        public void UnloadEquipSuccess()
        {
            LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_down"));
        }

        public void SaleEquipSuccess()
        {
            LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_runes_sold"));
        }
    }
}
