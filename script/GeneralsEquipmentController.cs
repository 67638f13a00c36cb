/*
 * Drives the hero-gear tab. It binds the shared hero list to a head list and shows the selected
 * hero's name, level, power and worn gear. Clicks on the six gear places become take-off requests
 * or a popup of matching free gear. Server replies arrive as GeneralsModel notifications (take on,
 * take down, auto put on, hero dismissed); these set hero_id on the cached items in GlobalModel
 * and redraw through Changed. UpdateHeroInfo refreshes mModel.mCurHeroItem, which GetWorn and the
 * hero popup read, and OnDestroy removes exactly the six observers InitEvent adds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Generals tab 0: the hero heads (click selects, clicking the selected one opens GeneralsHeroPopup),
    /// the selected hero's level, power and worn gear; its six gear places (empty: GeneralsItemPopup with
    /// the free gear of that place; worn: take it off) and one-key equip.
    /// </summary>
    public class GeneralsEquipmentController
    {
        /// <summary>The gear places 1..6 (ItemValue.place) under Middle/Equipment/EquipGroup, as Equip&lt;name&gt;Item.</summary>
        private static readonly string[] PLACES = { "Weapon", "Armor", "Helmet", "Boots", "Ring", "Amulet" };
        /// <summary>
        /// The scene-side component this controller works on; every lookup path below is relative
        /// to its transform.
        /// </summary>
        private global::GeneralsEquipmentController view;
        private GeneralsModel mModel;
        private GlobalModel mGlobalModel;
        private UIListContent mHeadList;
        private UILabel mLblName, mLblLevel, mLblPower, mLblEquip;
        /// <summary>
        /// One label per gear place, indexed by place - 1 in PLACES order.
        /// </summary>
        private UILabel[] mLblPlaces;

        public GeneralsEquipmentController(global::GeneralsEquipmentController view)
        {
            this.view = view;
        }

        public void Start()
        {
            // InitView must run before InitEvent, which hooks handlers onto the head list and
            // place objects InitView finds, and before UpdateHeroInfo, which writes to the labels.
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
            // The heads here are click-only; clearing isDrag undoes the drag mode the formation
            // tab sets on these same shared hero objects.
            for (int i = 0; i < mGlobalModel.mHeroCollection.Count; i++)
            {
                (mGlobalModel.mHeroCollection[i] as GeneralsItemValue).isDrag = false;
            }
            // The same mHeroCollection also backs the head lists of the formation and skill tabs.
            mHeadList.DataProvider = mGlobalModel.mHeroCollection;
            mLblName = UnityHelper.GetLabel(view.transform, "HeroInfo/LblName");
            mLblLevel = UnityHelper.GetLabel(view.transform, "HeroInfo/LblLevel");
            mLblPower = UnityHelper.GetLabel(view.transform, "HeroInfo/LblPower");
            mLblEquip = UnityHelper.GetLabel(view.transform, "HeroInfo/LblEquip");
            UnityHelper.GetLabel(view.transform, "BtnDetail/Label").text = XmlModel.GetLanguage("generalsHeroPopu_info");
            UnityHelper.GetLabel(view.transform, "Middle/BtnGroup/Btn_anto/Label").text = XmlModel.GetLanguage("generalsHeroPopu_auto");
            mLblPlaces = new UILabel[PLACES.Length];
            for (int i = 0; i < PLACES.Length; i++)
            {
                // PlacePath takes a 1-based place, so index i maps to place i + 1; i = 0 gives
                // Middle/Equipment/EquipGroup/EquipWeaponItem/Label.
                mLblPlaces[i] = UnityHelper.GetLabel(view.transform, PlacePath(i + 1) + "/Label");
            }
        }

        private static string PlacePath(int place)
        {
            // place must be 1..6; any other value falls outside PLACES and throws
            // IndexOutOfRangeException.
            return "Middle/Equipment/EquipGroup/Equip" + PLACES[place - 1] + "Item";
        }

        private void InitEvent()
        {
            mHeadList.eventHandler = OnClickHead;
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "BtnDetail").onClick, () => OpenHeroDetail(null));
            for (int i = 0; i < PLACES.Length; i++)
            {
                // All six places share one handler, which works out the place from the clicked
                // object's name.
                UIEventListener.Get(UnityHelper.GetObject(view.transform, PlacePath(i + 1))).onClick = OnClickPlace;
            }
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Middle/BtnGroup/Btn_anto").onClick, OnClickAuto);
            // Each observer added here is removed in OnDestroy with the same handler, so that the
            // model holds no handler of this controller once the view is gone.
            mModel.AddObserver("requestUpdateItemData", OnTakeOn);
            mModel.AddObserver("TakeDownItem", OnTakeDown);
            mModel.AddObserver("AutoPutOn", OnAutoPutOn);
            mModel.AddObserver("OpenHeroDetail", OpenHeroDetail);
            mModel.AddObserver("Update_hero_runes_info", UpdateHeroInfo);
            mModel.AddObserver("DownHero", UpdateHeroInfo);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("requestUpdateItemData", OnTakeOn);
            mModel.RemoveObserver("TakeDownItem", OnTakeDown);
            mModel.RemoveObserver("AutoPutOn", OnAutoPutOn);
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
            // Without a selected hero there is nothing to show, so both the detail button and the
            // OpenHeroDetail notification do nothing.
            if (mGlobalModel.selectHero != null)
            {
                // OnHeroPopup is passed as the close callback, so this tab redraws after the popup
                // closes, including after a dismissal.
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
            // The second check blanks the panel when the selected hero is no longer among the
            // heroes, as right after it was dismissed.
            if (hero == null || mGlobalModel.GetHeroByHeroid(hero.hero.hero_id) == null)
            {
                mLblName.text = mLblLevel.text = mLblPower.text = mLblEquip.text = string.Empty;
                for (int i = 0; i < mLblPlaces.Length; i++)
                {
                    mLblPlaces[i].text = string.Empty;
                }
                return;
            }
            // Refreshed on each redraw; GetWorn, the place clicks and OpenHeroDetail all read this
            // list.
            mModel.mCurHeroItem = mGlobalModel.GetItemByHeroID(hero.hero.hero_id);
            XmlHero xml = XmlModel.Get<XmlHero>(hero.hero.hero_id);
            // Falls back to the numeric hero id when no XmlHero row exists.
            mLblName.text = xml != null ? xml.name : hero.hero.hero_id.ToString();
            mLblLevel.text = "Lv." + hero.hero.level;
            mLblPower.text = XmlModel.GetLanguage("generalsHeroPopu_power") + Power(hero);
            List<string> names = new List<string>();
            for (int i = 0; i < mModel.mCurHeroItem.Count; i++)
            {
                names.Add(mModel.mCurHeroItem[i].item_name);
            }
            // Joins worn item names in mCurHeroItem order; items named Sword and Ring give "Sword,
            // Ring", and no gear gives an empty label.
            mLblEquip.text = string.Join(", ", names.ToArray());
            for (int i = 0; i < mLblPlaces.Length; i++)
            {
                ItemValue item = GetWorn(i + 1);
                // A place with nothing worn shows the localized empty text rather than a blank.
                mLblPlaces[i].text = item != null ? item.item_name : XmlModel.GetLanguage("generalsHeroPopu_empty");
            }
        }

        /// <summary>
        /// Returns the first item in mCurHeroItem whose place matches, or null when none does.
        /// </summary>
        private ItemValue GetWorn(int place)
        {
            for (int i = 0; i < mModel.mCurHeroItem.Count; i++)
            {
                if (mModel.mCurHeroItem[i].place == place)
                {
                    return mModel.mCurHeroItem[i];
                }
            }
            return null;
        }

        /// <summary>Worn gear comes off; an empty place lists the free gear of that place.</summary>
        private void OnClickPlace(GameObject go)
        {
            if (mGlobalModel.selectHero == null)
            {
                return;
            }
            // Cuts the "Equip" prefix and "Item" suffix from the object name: "EquipWeaponItem"
            // has 15 characters, so Substring(5, 15 - 9) gives "Weapon", which is index 0 and
            // therefore place 1.
            int place = System.Array.IndexOf(PLACES, go.name.Substring("Equip".Length, go.name.Length - "EquipItem".Length)) + 1;
            ItemValue worn = GetWorn(place);
            if (worn != null)
            {
                // This only sends a request; the item is released when the TakeDownItem reply
                // reaches OnTakeDown.
                mModel.RequestTakeDown(worn.tid);
                return;
            }
            List<ItemValue> free = new List<ItemValue>();
            for (int i = 0; i < mGlobalModel.Items.Count; i++)
            {
                ItemValue item = mGlobalModel.Items[i];
                // Free gear is unworn (hero_id 0), belongs to the clicked place and has an
                // XmlEquip row, so items without one are not offered.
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
            // Passes no worn items and no callback, so GeneralsItemPopup opens
            // GeneralsItemShowPopup for the chosen item.
            global::GeneralsItemPopup.Show(new List<ItemValue>(), free, null, place);
        }

        private void OnClickAuto()
        {
            if (mGlobalModel.selectHero != null)
            {
                // The result comes back as the AutoPutOn notification handled in OnAutoPutOn.
                mModel.ResquestAutoPut(mGlobalModel.selectHero.hero.hero_id);
            }
        }

        private void OnTakeOn(object data)
        {
            // The reply's first int is the tid of the item put on; that item is given to the
            // currently selected hero.
            SetHero(mGlobalModel.GetEquipByTID(((int[])data)[0]));
        }

        private void OnTakeDown(object data)
        {
            // This reply is a single tid; an unknown tid changes nothing but still triggers the
            // redraw.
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
            // Old items are released before new ones are set, so an item listed in both ends up
            // worn; a missing array is skipped.
            for (int i = 0; value.oldItems != null && i < value.oldItems.Length; i++)
            {
                ItemValue item = mGlobalModel.GetEquipByTID(value.oldItems[i].tid);
                if (item != null)
                {
                    item.hero_id = 0;
                }
            }
            for (int i = 0; value.newItems != null && i < value.newItems.Length; i++)
            {
                // changed is false so the tab redraws once, in Changed below, instead of once per
                // item.
                SetHero(mGlobalModel.GetEquipByTID(value.newItems[i].tid), false);
            }
            LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_on"));
            Changed();
        }

        private void SetHero(ItemValue item, bool changed = true)
        {
            if (item != null && mGlobalModel.selectHero != null)
            {
                // Ownership is recorded only through hero_id; with no selected hero the item is
                // left as it was.
                item.hero_id = mGlobalModel.selectHero.hero.hero_id;
            }
            if (changed)
            {
                Changed();
            }
        }

        private void Changed()
        {
            // Redraws this tab first, then has the model refresh its own hero info.
            UpdateHeroInfo();
            mModel.UpdataHeroInfo();
        }

        /// <summary>The hero's power as the lineup counts it (GlobalModel.setAllPower, one hero).</summary>
        internal static int Power(GeneralsItemValue value)
        {
            // Static, so the hero popup and the runes tab show the same figure; it reads
            // GlobalModel directly instead of instance fields.
            GlobalModel global = ModelManager.GetModel<GlobalModel>();
            HeroValue hero = value.hero;
            XmlHero xml = XmlModel.Get<XmlHero>(hero.hero_id);
            XmlSkill skill = XmlModel.Get<XmlSkill>(hero.skill_id);
            // Talents are stored as an underscore-joined string, so "3_7_12" counts 3, while null
            // or empty counts 0.
            int talents = string.IsNullOrEmpty(hero.talent_id_arr) ? 0 : hero.talent_id_arr.Split('_').Length;
            // With no rune data all ten rune bonuses are 0, so runes[9] below is 0.
            float[] runes = global.FuWens != null ? global::GeneralsRunesController.HeroRunesAttributeAdd(hero.hero_id) : new float[10];
            // Of the ten rune values only the tenth, runes[9], is passed to MathSLG.Power.
            return MathSLG.Power(global.GetAllDataTypeNum(hero), xml != null ? xml.att_typeid : 0, skill != null ? skill.quality_lv : 0,
                hero.skill_lv, talents, global.SpecailTalentNum(value), global.HeroHasSkillNums(hero.hero_id), runes[9]);
        }
    }
}
