/*
 * Runs the tavern's crystal hall tab. Start registers six model observers and asks for the hall's
 * state. Each state reply is drawn by OnUpdateView and kept in mLast. The checks before firing use
 * the user's silver and gold, while the checks before collecting and exchanging use the counts in
 * mLast, so those two need a state reply first. A harvest reply is compared against mLast to show
 * what was gained, and both shop events open the same prompt.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Tavern tab "crystal hall": the purple (10) and orange (11) crystals held and the hall's slots
    /// (2/14, cached); fire a purple crystal for silver or an orange one for gems (2/15, costs in
    /// XmlCrystalCost), collect the harvest when it is ready (2/17), exchange orange for purple (2/18).
    /// </summary>
    public class TavernHolyWaterController
    {
        private global::TavernHolyWaterController mView;
        private TavernModel mModel;
        private UILabel mLblPurple;
        private UILabel mLblOrange;
        private UILabel mLblState;
        /// <summary>
        /// The last crystal state drawn. It gates collecting and exchanging, and it is the baseline
        /// for harvest gains.
        /// </summary>
        private CrystalValue mLast;

        public TavernHolyWaterController(global::TavernHolyWaterController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<TavernModel>();
            mModel.AddObserver(TavernEventType.UPDATE_CRYSTAL_VIEW, OnUpdateView);
            mModel.AddObserver(TavernEventType.ACTIVATION_CRYSTAL, OnActivation);
            mModel.AddObserver(TavernEventType.SHOW_HARVEST, OnShowHarvest);
            mModel.AddObserver(TavernEventType.EXCHANGE_SUCCESS, OnExchangeSuccess);
            mModel.AddObserver(TavernEventType.OPEN_SHOP, OnOpenShop);
            mModel.AddObserver(TavernEventType.OPEN_GEM_SHOP, OnOpenShop);
            InitView();
            InitEvent();
            mModel.OpenHolyWaterView();

            // During the guide, this tells the guide model that the holy water tab was opened.
            if (GlobalModel.GetUser().isGuide)
            {
                ModelManager.GetModel<GuideModel>().NotifyAnObserver("OpenMine");
            }
        }

        private void InitView()
        {
            mLblPurple = UnityHelper.GetLabel(mView.transform, "LblPurple");
            mLblOrange = UnityHelper.GetLabel(mView.transform, "LblOrange");
            mLblState = UnityHelper.GetLabel(mView.transform, "LblState");
            XmlCrystalCost purple = XmlModel.Get<XmlCrystalCost>("10");
            XmlCrystalCost orange = XmlModel.Get<XmlCrystalCost>("11");
            // Purple is priced by cost1 (silver) and orange by cost2 (gems), matching the checks
            // in OnClickFire.
            UnityHelper.GetLabel(mView.transform, "Type2/BtnGold/Label").text = string.Format(XmlModel.GetLanguage("tavern_fire_purple"), purple.cost1);
            UnityHelper.GetLabel(mView.transform, "Type1/BtnGem/Label").text = string.Format(XmlModel.GetLanguage("tavern_fire_orange"), orange.cost2);
            UnityHelper.GetLabel(mView.transform, "Type2/BtnHarvest/Label").text = XmlModel.GetLanguage("tavern_collect");
            UnityHelper.GetLabel(mView.transform, "BtnExchange/Label").text = string.Format(XmlModel.GetLanguage("tavern_exchange"), orange.cost3);
        }

        private void InitEvent()
        {
            // The crystal type is passed on as the XmlCrystalCost row key.
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "Type2/BtnGold")).onClick = delegate { OnClickFire(10); };
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "Type1/BtnGem")).onClick = delegate { OnClickFire(11); };
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "Type2/BtnHarvest")).onClick = OnClickCollect;
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "BtnExchange")).onClick = OnClickExchange;
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver(TavernEventType.UPDATE_CRYSTAL_VIEW, OnUpdateView);
            mModel.RemoveObserver(TavernEventType.ACTIVATION_CRYSTAL, OnActivation);
            mModel.RemoveObserver(TavernEventType.SHOW_HARVEST, OnShowHarvest);
            mModel.RemoveObserver(TavernEventType.EXCHANGE_SUCCESS, OnExchangeSuccess);
            mModel.RemoveObserver(TavernEventType.OPEN_SHOP, OnOpenShop);
            mModel.RemoveObserver(TavernEventType.OPEN_GEM_SHOP, OnOpenShop);
        }

        private void OnUpdateView(object data)
        {
            CrystalValue crystal = data as CrystalValue;
            if (crystal == null) return;
            mLast = crystal;
            // b_num is shown as purple and p_num as orange.
            mLblPurple.text = string.Format(XmlModel.GetLanguage("tavern_purple"), crystal.b_num);
            mLblOrange.text = string.Format(XmlModel.GetLanguage("tavern_orange"), crystal.p_num);
            // Only status 1 means ready to collect, and OnClickCollect uses the same test.
            mLblState.text = XmlModel.GetLanguage(crystal.status == 1 ? "tavern_harvest_ready" : "tavern_growing");
            // Labels Slot0 to Slot3 match refresh_arr entries with pos 1 to 4. Type 0 or no entry
            // leaves a slot empty. If several entries share a pos, the last nonzero one wins. Type
            // 10 reads as purple and any other nonzero type as orange.
            for (int i = 0; i < 4; i++)
            {
                string text = XmlModel.GetLanguage("tavern_slot_empty");
                if (crystal.refresh_arr != null)
                {
                    foreach (CrystalPosValue pos in crystal.refresh_arr)
                    {
                        if (pos.pos == i + 1 && pos.type != 0)
                        {
                            text = string.Format(XmlModel.GetLanguage(pos.type == 10 ? "tavern_slot_purple" : "tavern_slot_orange"), pos.num);
                        }
                    }
                }
                UnityHelper.GetLabel(mView.transform, "Slots/Slot" + i).text = text;
            }
        }

        private void OnActivation(object data)
        {
            OnUpdateView(data);
            LabelAlert.Show(XmlModel.GetLanguage("tavern_fire_success"));
        }

        private void OnClickFire(int type)
        {
            AudioManager.PlayButtonSound();
            XmlCrystalCost cost = XmlModel.Get<XmlCrystalCost>(type.ToString());
            // Silver is checked for purple and gold for orange. Any other type goes straight to
            // the model.
            if (type == 10 && GlobalModel.GetUser().silver < cost.cost1)
            {
                LabelAlert.Show(XmlModel.GetLanguage("smithy_nosilver"));
                return;
            }
            if (type == 11 && GlobalModel.GetUser().gold < cost.cost2)
            {
                LabelAlert.Show(XmlModel.GetLanguage("shop_nogold"));
                return;
            }
            mModel.ActivationCrystal(type);
        }

        private void OnClickCollect(GameObject go)
        {
            AudioManager.PlayButtonSound();
            // Needs a state reply that shows status 1.
            if (mLast == null || mLast.status != 1)
            {
                LabelAlert.Show(XmlModel.GetLanguage("tavern_noharvest"));
                return;
            }
            mModel.CollectCrystal();
        }

        /// <summary>What the harvest added, against the counts shown before it.</summary>
        private void OnShowHarvest(object data)
        {
            CrystalValue crystal = (data as ResultCrystalValue).crystal;
            // The gain is the new count minus the count last drawn. For example, 5 purple before
            // and 8 after shows 3. With no earlier state the whole count is shown. mLast isn't
            // updated here.
            int purple = mLast == null ? crystal.b_num : crystal.b_num - mLast.b_num;
            int orange = mLast == null ? crystal.p_num : crystal.p_num - mLast.p_num;
            LabelAlert.Show(string.Format(XmlModel.GetLanguage("tavern_harvest"), purple, orange));
        }

        private void OnClickExchange(GameObject go)
        {
            AudioManager.PlayButtonSound();
            if (mLast == null || mLast.p_num < 1)
            {
                LabelAlert.Show(XmlModel.GetLanguage("tavern_noorange"));
                return;
            }
            mModel.ExchangeCrystal();
        }

        /// <summary>The model doesn't keep the exchanged counts: the hall does.</summary>
        private void OnExchangeSuccess(object data)
        {
            CrystalValue crystal = data as CrystalValue;
            if (crystal == null) return;
            // Storing the counts on the model lets the exchange popup's check see them.
            mModel.mCrystalValue = crystal;
            OnUpdateView(crystal);
        }

        private void OnOpenShop(object data)
        {
            Alert.Show(XmlModel.GetLanguage("tavern_goshop"), XmlModel.GetLanguage("com_tips"), Alert.YES | Alert.NO, null, delegate(uint detail)
            {
                // Only YES opens the shop window.
                if (detail == Alert.YES) Window.Show("Shop", 0);
            });
        }
    }
}
