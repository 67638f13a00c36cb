using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Hero details: six gear places (empty: GeneralsItemPopup with the gear that fits; worn: take it off),
    /// one-key equip, talents (GeneralsTalentManagePopup) and dismissing the hero.
    /// </summary>
    public class GeneralsHeroPopup
    {
        private const int PLACES = 6;
        private global::GeneralsHeroPopup view;
        private GeneralsModel mModel;
        private GlobalModel mGlobalModel;
        private GeneralsItemValue mHero;
        private List<ItemValue> mCurItem;
        private UILabel mLblName, mLblLevel, mLblPower;
        private UILabel[] mLblPlaces;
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
            mLblPlaces = new UILabel[PLACES];
            for (int i = 0; i < PLACES; i++)
            {
                mLblPlaces[i] = UnityHelper.GetLabel(view.transform, "Place" + (i + 1) + "/Label");
            }
            UnityHelper.GetLabel(view.transform, "BtnAuto/Label").text = XmlModel.GetLanguage("generalsHeroPopu_auto");
            UnityHelper.GetLabel(view.transform, "BtnFire/Label").text = XmlModel.GetLanguage("generalsHeroPopu_fire");
            UnityHelper.GetLabel(view.transform, "BtnTalent/Label").text = XmlModel.GetLanguage("generalsHeroPopu_talent");
            UnityHelper.GetObject(view.transform, "BtnFire").SetActive(view.isShowFire);
        }

        private void InitEvent()
        {
            for (int i = 0; i < PLACES; i++)
            {
                UIEventListener.Get(UnityHelper.GetObject(view.transform, "Place" + (i + 1))).onClick = OnClickPlace;
            }
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "BtnAuto").onClick, OnClickAuto);
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "BtnFire").onClick, OnClickFire);
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "BtnTalent").onClick, () => global::GeneralsTalentManagePopup.Show(mHero, null));
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnClose").onClick, Close);
            mModel.AddObserver("requestUpdateItemData", OnTakeOn);
            mModel.AddObserver("TakeDownItem", OnTakeDown);
            mModel.AddObserver("AutoPutOn", OnAutoPutOn);
            mModel.AddObserver("DownHero", OnDownHero);
        }

        private void Close()
        {
            mModel.RemoveObserver("requestUpdateItemData", OnTakeOn);
            mModel.RemoveObserver("TakeDownItem", OnTakeDown);
            mModel.RemoveObserver("AutoPutOn", OnAutoPutOn);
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
            mLblName.text = xml.name + " " + XmlHero.QUALITY[mHero.hero.quality_id];
            mLblLevel.text = "Lv." + mHero.hero.level;
            mLblPower.text = XmlModel.GetLanguage("generalsHeroPopu_power") + GeneralsEquipmentController.Power(mHero);
            mCurItem = mGlobalModel.GetItemByHeroID(mHero.hero.hero_id);
            mModel.mCurHeroItem = mCurItem;
            for (int i = 0; i < PLACES; i++)
            {
                ItemValue item = GetWorn(i + 1);
                mLblPlaces[i].text = item != null ? item.item_name : XmlModel.GetLanguage("generalsHeroPopu_empty");
            }
        }

        private ItemValue GetWorn(int place)
        {
            for (int i = 0; i < mCurItem.Count; i++)
            {
                if (mCurItem[i].place == place)
                {
                    return mCurItem[i];
                }
            }
            return null;
        }

        /// <summary>Worn gear comes off; an empty place lists the free gear of that place.</summary>
        private void OnClickPlace(GameObject go)
        {
            int place = int.Parse(go.name.Substring("Place".Length));
            ItemValue worn = GetWorn(place);
            if (worn != null)
            {
                mModel.RequestTakeDown(worn.tid);
                return;
            }
            List<ItemValue> free = new List<ItemValue>();
            for (int i = 0; i < mGlobalModel.Items.Count; i++)
            {
                ItemValue item = mGlobalModel.Items[i];
                if (item.hero_id == 0 && item.place == place && XmlModel.Get<XmlEquip>(item.item_id) != null)
                {
                    free.Add(item);
                }
            }
            if (free.Count == 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_noequip"));
                return;
            }
            global::GeneralsItemPopup.Show(new List<ItemValue>(), free, null, place);
        }

        private void OnClickAuto()
        {
            mModel.ResquestAutoPut(mHero.hero.hero_id);
        }

        private void OnClickFire()
        {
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

        private void OnTakeOn(object data)
        {
            ItemValue item = mGlobalModel.GetEquipByTID(((int[])data)[0]);
            if (item != null)
            {
                item.hero_id = mHero.hero.hero_id;
            }
            Changed();
        }

        private void OnTakeDown(object data)
        {
            ItemValue item = mGlobalModel.GetEquipByTID((int)data);
            if (item != null)
            {
                item.hero_id = 0;
            }
            Changed();
        }

        private void OnAutoPutOn(object data)
        {
            AutoPutItemValue value = data as AutoPutItemValue;
            SetHero(value.oldItems, 0);
            SetHero(value.newItems, mHero.hero.hero_id);
            LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_on"));
            Changed();
        }

        private void SetHero(ItemValue[] items, int heroId)
        {
            if (items == null)
            {
                return;
            }
            for (int i = 0; i < items.Length; i++)
            {
                ItemValue item = mGlobalModel.GetEquipByTID(items[i].tid);
                if (item != null)
                {
                    item.hero_id = heroId;
                }
            }
        }

        private void Changed()
        {
            UpdateView();
            mModel.UpdataHeroInfo();
        }

        /// <summary>The dismissed hero leaves the lists; its gear goes back to the bag.</summary>
        private void OnDownHero(object data)
        {
            int heroId = mHero.hero.hero_id;
            for (int i = 0; i < mGlobalModel.Items.Count; i++)
            {
                if (mGlobalModel.Items[i].hero_id == heroId)
                {
                    mGlobalModel.Items[i].hero_id = 0;
                }
            }
            mGlobalModel.Heros.Remove(mGlobalModel.GetHeroByHeroid(heroId));
            mGlobalModel.HeroValue.RemoveAll(h => h.hero_id == heroId);
            mGlobalModel.selectHero = null;
            mGlobalModel.SetAllHeroList();
            Close();
        }
    }
}
