/*
 * Shows and edits the selected hero's medicament slots. Start binds the head list to the global
 * hero collection, finds the six slot labels, gives each slot a click listener, subscribes to the
 * feed and reset replies, and draws once. UpdateCulture redraws the name, the three bonuses and
 * every slot from GlobalModel's medicament data. A slot click reads the slot's position from its
 * object name. An empty slot opens GeneralsCulturePopup, and a filled slot asks before requesting
 * a reset.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Generals tab 4: the selected hero's medicament slots and the three bonuses they give. An empty slot
    /// opens GeneralsCulturePopup (feed, compound, or go to the Shop); a fed slot asks to reset it.
    /// </summary>
    public class GeneralsCultureController
    {
        /// <summary>
        /// Slots are objects Slot1 to Slot6; label index i shows position i + 1.
        /// </summary>
        private const int SLOTS = 6;
        private global::GeneralsCultureController view;
        private GeneralsModel mModel;
        private GlobalModel mGlobalModel;
        private UIListContent mHeadList;
        private UILabel mLblName, mLblAdd;
        private UILabel[] mLblSlots;

        public GeneralsCultureController(global::GeneralsCultureController view)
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
            mLblName = UnityHelper.GetLabel(view.transform, "Culture/LblName");
            mLblAdd = UnityHelper.GetLabel(view.transform, "Culture/LblAdd");
            mLblSlots = new UILabel[SLOTS];
            for (int i = 0; i < SLOTS; i++)
            {
                mLblSlots[i] = UnityHelper.GetLabel(view.transform, "Culture/Slot" + (i + 1) + "/Label");
                UIEventListener.Get(UnityHelper.GetObject(view.transform, "Culture/Slot" + (i + 1))).onClick = OnClickSlot;
            }
            mModel.AddObserver("TurnOnMedicamentCallBack", UpdateCulture);
            mModel.AddObserver("ResetMedicamentCallBack", UpdateCulture);
            UpdateCulture();
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("TurnOnMedicamentCallBack", UpdateCulture);
            mModel.RemoveObserver("ResetMedicamentCallBack", UpdateCulture);
        }

        private void OnClickHead(string type, object data)
        {
            // Clicking the hero already selected does nothing; any other head selects that hero
            // through the model and redraws.
            if (type == "clickHead" && data != mGlobalModel.selectHero)
            {
                mModel.UpdateSelected(data as GeneralsItemValue);
                UpdateCulture();
            }
        }

        /// <summary>
        /// Finds the selected hero's entry in MedicamentValue and returns the item id at the given
        /// position. The result is 0 when there is no data, no selected hero, no array, or no entry
        /// at that position.
        /// </summary>
        private int GetSlotItem(int pos)
        {
            if (mGlobalModel.MedicamentValue != null && mGlobalModel.selectHero != null)
            {
                foreach (HeroMedicamentValue value in mGlobalModel.MedicamentValue)
                {
                    if (value.hero_id == mGlobalModel.selectHero.hero.hero_id && value.array != null)
                    {
                        foreach (GeneralsCultureData data in value.array)
                        {
                            if (data.pos == pos)
                            {
                                return data.itemId;
                            }
                        }
                    }
                }
            }
            return 0;
        }

        private void OnClickSlot(GameObject go)
        {
            // The position is parsed from the object name, for example "Slot3" gives 3, so slot
            // objects must keep that naming.
            int pos = int.Parse(go.name.Substring("Slot".Length));
            int itemId = GetSlotItem(pos);
            // An id of 0 or less counts as empty, and the popup gets only the position to fill.
            if (itemId <= 0)
            {
                GeneralsCultureData data = new GeneralsCultureData();
                data.pos = pos;
                GeneralsCulturePopup.Show(data, null);
                return;
            }
            Alert.Show(XmlModel.GetLanguage("generalsHeroPopu_resetMedicament"), XmlModel.GetLanguage("com_tips"), Alert.YES | Alert.NO, null, (uint detail) =>
            {
                if (detail == Alert.YES)
                {
                    // The reset uses the hero selected when YES is pressed, with the position
                    // captured from the click.
                    mModel.ResetMedicament(mGlobalModel.selectHero.hero.hero_id, pos);
                }
            });
        }

        private void UpdateCulture(object data = null)
        {
            GeneralsItemValue hero = mGlobalModel.selectHero;
            // With no hero selected, nothing is redrawn.
            if (hero == null)
            {
                return;
            }
            // The hero's medicament data is refreshed from MedicamentValue before the bonuses and
            // slots are read.
            mGlobalModel.GetMedicamentInHero(mGlobalModel.MedicamentValue);
            mLblName.text = XmlModel.Get<XmlHero>(hero.hero.hero_id).name;
            // nums holds the three bonus values in order: commanders, intelligences, strengths.
            int[] nums = mModel.GetCurHeroCultureData(hero);
            mLblAdd.text = XmlModel.GetLanguage("generalsHeroPopu_commanders") + "+" + nums[0] + " "
                + XmlModel.GetLanguage("generalsHeroPopu_intelligences") + "+" + nums[1] + " "
                + XmlModel.GetLanguage("generalsHeroPopu_strengths") + "+" + nums[2];
            for (int i = 0; i < SLOTS; i++)
            {
                int itemId = GetSlotItem(i + 1);
                // An item id with no XmlEquip row shows the empty-slot text, the same as a slot
                // with no item.
                XmlEquip equip = itemId > 0 ? XmlModel.Get<XmlEquip>(itemId) : null;
                mLblSlots[i].text = equip != null ? equip.item_name : XmlModel.GetLanguage("generalsHeroPopu_empty");
            }
        }
    }
}
