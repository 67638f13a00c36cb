/*
 * Lists the showable crystal-priced heroes, lets the player pick one, and on the summon button
 * either summons an unowned hero or raises an owned hero's star, after checking the star cap, the
 * lord level and the crystal counts. Start subscribes to the tavern model's summon and crystal
 * events and builds the list; OnDestroy removes the same four observers. mSelect carries the
 * chosen card across list rebuilds. mOldStar holds the star from before an evoke, so the success
 * popup can show the star before and after.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Tavern tab "summon": the heroes on offer (XmlHero with a crystal price); a hero not yet owned is
    /// summoned for its cost_crystal once the lord reaches summom_lv, an owned one is evoked (one more
    /// star, starup_cost) up to star_max; both send 2/11 {hero_id}. Short of crystals, the exchange
    /// popup offers orange for purple.
    /// </summary>
    public class TavernSummonController
    {
        private global::TavernSummonController mView;
        private TavernModel mModel;
        private GlobalModel mGlobalModel;
        private UIListContent mList;
        private ListCollection mCollection;
        /// <summary>
        /// The chosen card, or null until one is clicked; RefreshList swaps it for the rebuilt card
        /// with the same hero_id when that hero is still listed.
        /// </summary>
        private GeneralsItemValue mSelect;
        private UILabel mLblCrystal;
        private UILabel mLblInfo;
        /// <summary>
        /// Star of the selected hero when the request was sent; OnSummon pairs it with the returned
        /// star, so 3 then 4 gives "3|4".
        /// </summary>
        private int mOldStar;

        public TavernSummonController(global::TavernSummonController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<TavernModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mModel.AddObserver(TavernEventType.HERO_CONTROLLER, OnSummon);
            // All three crystal events share one handler, which ignores any payload that is not a
            // CrystalValue.
            mModel.AddObserver(TavernEventType.UPDATE_CRYSTAL_VIEW, OnUpdateCrystal);
            mModel.AddObserver(TavernEventType.ACTIVATION_CRYSTAL, OnUpdateCrystal);
            mModel.AddObserver(TavernEventType.EXCHANGE_SUCCESS, OnUpdateCrystal);
            InitView();
            RefreshList();
            mModel.OpenHolyWaterView();

            // During the guide, this tells the guide model that the summon tab was opened.
            if (GlobalModel.GetUser().isGuide)
            {
                ModelManager.GetModel<GuideModel>().NotifyAnObserver("OpenEnlist");
            }
        }

        private void InitView()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "EquipmentPanel/ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("TavernSummonItemRenderer", "Tavern");
            mList.eventHandler = OnSelectItem;
            mCollection = new ListCollection();
            mList.DataProvider = mCollection;
            mLblCrystal = UnityHelper.GetLabel(mView.transform, "LblCrystal");
            mLblInfo = UnityHelper.GetLabel(mView.transform, "LblInfo");
            // Blank until a card is chosen; OnSelectItem then fills it with the hero's name and
            // cost.
            mLblInfo.text = string.Empty;
            UnityHelper.GetLabel(mView.transform, "up/Label").text = XmlModel.GetLanguage("tavern_summon");
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "up")).onClick = OnClickSummon;
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver(TavernEventType.HERO_CONTROLLER, OnSummon);
            mModel.RemoveObserver(TavernEventType.UPDATE_CRYSTAL_VIEW, OnUpdateCrystal);
            mModel.RemoveObserver(TavernEventType.ACTIVATION_CRYSTAL, OnUpdateCrystal);
            mModel.RemoveObserver(TavernEventType.EXCHANGE_SUCCESS, OnUpdateCrystal);
        }

        /// <summary>Owned heroes carry their own record (status 1); the others a blank one at their base star.</summary>
        private void RefreshList()
        {
            // The selected hero's id is read before Clear so the selection can be found again in
            // the rebuilt list; 0 stands for no selection.
            int select = mSelect == null ? 0 : mSelect.hero.hero_id;
            mCollection.Clear();
            foreach (XmlHero xml in XmlModel.GetAll<XmlHero>())
            {
                // Only heroes with if_show 1 and a non-empty cost_crystal appear.
                if (xml.if_show != 1 || string.IsNullOrEmpty(xml.cost_crystal)) continue;
                GeneralsItemValue value = new GeneralsItemValue();
                value.hero = mGlobalModel.GetHeroByHeroid(xml.id);
                if (value.hero == null)
                {
                    value.hero = new HeroValue();
                    value.hero.hero_id = xml.id;
                    value.hero.star = xml.star;
                    value.hero.level = 1;
                    value.hero.status = 2;
                }
                value.isSelected = xml.id == select;
                if (value.isSelected) mSelect = value;
                mCollection.Add(value);
            }
        }

        private void OnUpdateCrystal(object data)
        {
            // Any other payload, null included, leaves the label untouched.
            CrystalValue crystal = data as CrystalValue;
            if (crystal == null) return;
            // Keeps the model's copy current, because OnClickSummon checks prices against it.
            if (mModel.mCrystalValue != crystal) mModel.mCrystalValue = crystal;
            // b_num fills the first placeholder and p_num the second; cost type "10" is checked
            // against b_num.
            mLblCrystal.text = string.Format(XmlModel.GetLanguage("tavern_crystals"), crystal.b_num, crystal.p_num);
        }

        private void OnSelectItem(string type, object data)
        {
            mSelect = data as GeneralsItemValue;
            // Only the clicked card stays flagged; reassigning DataProvider redraws the list with
            // the new flags.
            foreach (object o in mCollection) (o as GeneralsItemValue).isSelected = o == mSelect;
            mList.DataProvider = mCollection;
            XmlHero xml = XmlModel.Get<XmlHero>(mSelect.hero.hero_id);
            // cost is null for an owned hero with no starup_cost entry for its next star, and then
            // only the name is shown.
            string[] cost = GetCost(mSelect, xml);
            mLblInfo.text = cost == null ? xml.name : string.Format(XmlModel.GetLanguage(IsOwned(mSelect) ? "tavern_evoke_cost" : "tavern_summon_cost"), xml.name, CostText(cost));
        }

        private bool IsOwned(GeneralsItemValue value)
        {
            // Only status 1 counts as owned; the placeholders built in RefreshList have status 2.
            return value.hero.status == 1;
        }

        /// <summary>"type_amount" entries: the summon price, or the price of the next star ("star_type_amount").</summary>
        private string[] GetCost(GeneralsItemValue value, XmlHero xml)
        {
            // An unowned hero's price is every '|'-separated entry of cost_crystal, so "10_5|20_3"
            // gives two entries.
            if (!IsOwned(value)) return xml.cost_crystal.Split('|');
            foreach (string entry in xml.starup_cost.Split('|'))
            {
                string[] sp = entry.Split('_');
                // Entries that do not split into three parts are ignored; for a hero at star 3 the
                // entry "4_10_30" matches and yields "10_30".
                if (sp.Length == 3 && int.Parse(sp[0]) == value.hero.star + 1) return new[] { sp[1] + "_" + sp[2] };
            }
            return null;
        }

        private string CostText(string[] cost)
        {
            string text = string.Empty;
            foreach (string entry in cost)
            {
                string[] sp = entry.Split('_');
                // Type "10" is labelled purple and any other type orange; entries are joined with
                // ", ".
                text += (text.Length > 0 ? ", " : string.Empty) + string.Format(XmlModel.GetLanguage(sp[0] == "10" ? "tavern_slot_purple" : "tavern_slot_orange"), sp[1]);
            }
            return text;
        }

        private void OnClickSummon(GameObject go)
        {
            AudioManager.PlayButtonSound();
            if (mSelect == null)
            {
                LabelAlert.Show(XmlModel.GetLanguage("tavern_choose"));
                return;
            }
            XmlHero xml = XmlModel.Get<XmlHero>(mSelect.hero.hero_id);
            // The star cap applies only to owned heroes, and the level requirement only to unowned
            // ones.
            if (IsOwned(mSelect) && mSelect.hero.star >= xml.star_max)
            {
                LabelAlert.Show(XmlModel.GetLanguage("tavern_maxstar"));
                return;
            }
            if (!IsOwned(mSelect) && GlobalModel.GetUser().level < xml.summom_lv)
            {
                LabelAlert.Show(XmlModel.GetLanguage("tavern_summonLv") + xml.summom_lv);
                return;
            }
            CrystalValue crystal = mModel.mCrystalValue;
            // Every entry must be covered: type "10" is checked against b_num and any other type
            // against p_num. With no crystal data the count is 0, so any positive price opens the
            // exchange popup.
            foreach (string entry in GetCost(mSelect, xml))
            {
                string[] sp = entry.Split('_');
                int have = crystal == null ? 0 : (sp[0] == "10" ? crystal.b_num : crystal.p_num);
                if (have < int.Parse(sp[1]))
                {
                    global::TavernExchangePopup.Show();
                    return;
                }
            }
            // Saved before the request because OnSummon writes the new star into the roster
            // record.
            mOldStar = mSelect.hero.star;
            mModel.OpenSummonView(mSelect.hero.hero_id);
        }

        /// <summary>The summoned or evoked hero and the crystals left; a new hero joins by push (200/1).</summary>
        private void OnSummon(object data)
        {
            ResultConscribeValue result = data as ResultConscribeValue;
            // Crystals left are applied first, even when no hero comes back.
            if (result.crystal != null) OnUpdateCrystal(result.crystal);
            if (result.heroList == null || result.heroList.Length == 0) return;
            HeroValue hero = result.heroList[0];
            HeroValue own = mGlobalModel.GetHeroByHeroid(hero.hero_id);
            // The result is treated as an evoke when the selection is owned and the hero is
            // already in the roster; the roster record then takes the new star.
            if (mSelect != null && IsOwned(mSelect) && own != null)
            {
                own.star = hero.star;
                GeneralsItemValue value = new GeneralsItemValue();
                value.hero = own;
                // The added values are passed in this order: commander, strength, intelligence.
                global::TavernEvoctionSuccessPopup.Show(value, mOldStar + "|" + hero.star, new int[] { hero.commander_added, hero.strength_added, hero.intelligence_added });
            }
            else
            {
                // The new hero joins the roster by the push that follows; the card shows it owned now.
                if (mSelect != null && mSelect.hero.hero_id == hero.hero_id) mSelect.hero = hero;
                TavernSummonSuccessPopup.Show(hero.hero_id);
            }
            // The list is rebuilt only when the hero was already in the roster; for a new hero the
            // selected card was updated in place above.
            if (own != null) RefreshList();
            // Selecting the card again refreshes the flags and the cost label for the updated star
            // or record.
            if (mSelect != null) OnSelectItem("clickTavernSummonItem", mSelect);
        }
    }
}
