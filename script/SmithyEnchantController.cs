/*
 * Drives the smithy's enchant tab. It sorts the player's items into the enchant stone, the god
 * rocks and the equipment. It then sends a wash request for the chosen piece, followed by one of
 * two requests that take the new attributes or keep the old ones. Clicks become model requests,
 * and the model's replies come back through the five observers added in Start, which redraw labels
 * and adjust item counts. The chosen equipment and god rock live on the shared SmithyModel, so
 * Start clears them first and the replace and keep buttons read the equipment from there.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Smithy tab "enchant": choose a piece of equipment (SmithyEnchantEquipPopup) and optionally a god
    /// rock (SmithyEnchantGodRockPopup), wash its extra attributes with an enchant stone (or gems when
    /// ticked, 5/9), then keep the new ones (5/10 type 1) or the old ones (type 2).
    /// </summary>
    public class SmithyEnchantController
    {
        /// <summary>
        /// Item id of the enchant stone. RefreshStone also treats the six ids directly above it as
        /// god rocks.
        /// </summary>
        private const int ENCHANT_STONE = 12030055;
        /// <summary>
        /// The view component of the same name in the global namespace. Every label and button here
        /// is looked up under its transform.
        /// </summary>
        private global::SmithyEnchantController mView;
        private SmithyModel mModel;
        private GlobalModel mGlobalModel;
        private UILabel mLblEquip;
        private UILabel mLblRock;
        private UILabel mLblStone;
        private UILabel mLblOld;
        private UILabel mLblNew;
        private UIToggle mTglBuy;
        private GameObject mBtnReplace;
        private GameObject mBtnKeep;

        public SmithyEnchantController(global::SmithyEnchantController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<SmithyModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            // Each observer added here is removed in OnDestroy with the same handler, so the model
            // stops calling into this tab once it is gone.
            mModel.AddObserver(SmithyEventType.CHOICE_EQUIP, OnChoiceEquip);
            mModel.AddObserver(SmithyEventType.CHOICE_GOD_ROCK, OnChoiceGodRock);
            mModel.AddObserver(SmithyEventType.SHOW_ENCHANT_REPLACE, OnShowReplace);
            mModel.AddObserver(SmithyEventType.SHOW_ENCHANT_REPLACE_SUCCESS, OnReplaceSuccess);
            mModel.AddObserver(SmithyEventType.OPEN_GEM_SHOP, OnOpenGemShop);
            // Clears choices left on the shared model by an earlier opening of the tab, so a wash
            // can't start from a stale selection.
            mModel.mChoiceEquip = null;
            mModel.mChoiceGodRock = null;
            InitView();
            InitEvent();
        }

        private void InitView()
        {
            mLblEquip = UnityHelper.GetLabel(mView.transform, "BtnEquip/Label");
            mLblRock = UnityHelper.GetLabel(mView.transform, "BtnRock/Label");
            mLblStone = UnityHelper.GetLabel(mView.transform, "LblStone");
            mLblOld = UnityHelper.GetLabel(mView.transform, "LblOld");
            mLblNew = UnityHelper.GetLabel(mView.transform, "LblNew");
            mTglBuy = UnityHelper.Get<UIToggle>(mView.transform, "TglBuy");
            mBtnReplace = UnityHelper.GetObject(mView.transform, "BtnReplace");
            mBtnKeep = UnityHelper.GetObject(mView.transform, "BtnKeep");
            mLblEquip.text = XmlModel.GetLanguage("smithy_choose_equip");
            mLblRock.text = XmlModel.GetLanguage("smithy_choose_rock");
            UnityHelper.GetLabel(mView.transform, "TglBuy/Label").text = XmlModel.GetLanguage("smithy_buy_stone");
            UnityHelper.GetLabel(mView.transform, "BtnWash/Label").text = XmlModel.GetLanguage("smithy_btn_wash");
            UnityHelper.GetLabel(mView.transform, "BtnReplace/Label").text = XmlModel.GetLanguage("smithy_btn_replace");
            UnityHelper.GetLabel(mView.transform, "BtnKeep/Label").text = XmlModel.GetLanguage("smithy_btn_keep");
            mLblOld.text = string.Empty;
            mLblNew.text = string.Empty;
            // The replace and keep buttons stay hidden until a wash result arrives in
            // OnShowReplace.
            ShowReplace(false);
            RefreshStone();
        }

        private void InitEvent()
        {
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "BtnEquip")).onClick = OnClickEquip;
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "BtnRock")).onClick = OnClickRock;
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "BtnWash")).onClick = OnClickWash;
            // These buttons are only shown after a wash, by which time mChoiceEquip has been set
            // by OnChoiceEquip.
            UIEventListener.Get(mBtnReplace).onClick = delegate { mModel.RequestWashItemChange(mModel.mChoiceEquip.tid, 1); };
            UIEventListener.Get(mBtnKeep).onClick = delegate { mModel.RequestWashItemChange(mModel.mChoiceEquip.tid, 2); };
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver(SmithyEventType.CHOICE_EQUIP, OnChoiceEquip);
            mModel.RemoveObserver(SmithyEventType.CHOICE_GOD_ROCK, OnChoiceGodRock);
            mModel.RemoveObserver(SmithyEventType.SHOW_ENCHANT_REPLACE, OnShowReplace);
            mModel.RemoveObserver(SmithyEventType.SHOW_ENCHANT_REPLACE_SUCCESS, OnReplaceSuccess);
            mModel.RemoveObserver(SmithyEventType.OPEN_GEM_SHOP, OnOpenGemShop);
        }

        private void ShowReplace(bool show)
        {
            mBtnReplace.SetActive(show);
            mBtnKeep.SetActive(show);
        }

        /// <summary>
        /// Rebuilds the model's stone, god rock and equipment lists from the global item list on
        /// every call, so counts changed elsewhere are picked up before each popup and each wash.
        /// </summary>
        private void RefreshStone()
        {
            mModel.mEnchantRock = null;
            mModel.mListGodRock = new List<ItemValue>();
            mModel.mListEnchantEquip = new List<ItemValue>();
            foreach (ItemValue item in mGlobalModel.Items)
            {
                // The order of checks matters. The stone id is matched first, then ids
                // ENCHANT_STONE+1 through +6 become god rocks, and only the remaining items with
                // item_type 1 count as equipment. If several entries carry the stone id, the last
                // one wins.
                if (item.item_id == ENCHANT_STONE) mModel.mEnchantRock = item;
                else if (item.item_id > ENCHANT_STONE && item.item_id <= ENCHANT_STONE + 6) mModel.mListGodRock.Add(item);
                else if (item.item_type == 1) mModel.mListEnchantEquip.Add(item);
            }
            // Shows 0 when the bag has no stone entry.
            mLblStone.text = string.Format(XmlModel.GetLanguage("smithy_stone"), mModel.mEnchantRock == null ? 0 : mModel.mEnchantRock.num);
        }

        private void OnClickEquip(GameObject go)
        {
            AudioManager.PlayButtonSound();
            RefreshStone();
            // The popup gets the equipment list that was just rebuilt.
            SmithyEnchantEquipPopup.Show(mModel.mListEnchantEquip);
        }

        private void OnClickRock(GameObject go)
        {
            AudioManager.PlayButtonSound();
            RefreshStone();
            SmithyEnchantGodRockPopup.Show(mModel.mListGodRock);
        }

        private void OnChoiceEquip(object data)
        {
            // Picking a piece resets the shown result: the old attributes come from wash_finall,
            // the candidate line is cleared and the replace and keep buttons are hidden.
            mModel.mChoiceEquip = data as ItemValue;
            XmlEquip xml = XmlModel.Get<XmlEquip>(mModel.mChoiceEquip.item_id);
            mLblEquip.text = ColorConfig.QulityStr[xml.quality_id] + xml.item_name + "[-]";
            mLblOld.text = string.Format(XmlModel.GetLanguage("smithy_enchant_old"), GetWashText(mModel.mChoiceEquip.wash_finall));
            mLblNew.text = string.Empty;
            ShowReplace(false);
        }

        private void OnChoiceGodRock(object data)
        {
            ItemValue rock = data as ItemValue;
            // A null rock or one with item_id 0 counts as no rock, which lets a caller clear the
            // choice. OnShowReplace does this by passing null.
            mModel.mChoiceGodRock = rock != null && rock.item_id != 0 ? rock : null;
            mLblRock.text = mModel.mChoiceGodRock == null ? XmlModel.GetLanguage("smithy_no_rock") : XmlModel.Get<XmlEquip>(rock.item_id).item_name;
        }

        private void OnClickWash(GameObject go)
        {
            AudioManager.PlayButtonSound();
            if (mModel.mChoiceEquip == null)
            {
                LabelAlert.Show(XmlModel.GetLanguage("smithy_enchant_noequip"));
                return;
            }
            RefreshStone();
            // buyEnchantRock records that this wash runs without a stone in the bag. OnShowReplace
            // reads it later to decide whether to take a stone off the local count.
            mModel.buyEnchantRock = mModel.mEnchantRock == null;
            // Without a stone, the wash goes ahead only when the buy toggle is ticked.
            if (mModel.buyEnchantRock && !mTglBuy.value)
            {
                LabelAlert.Show(XmlModel.GetLanguage("smithy_enchant_nostone"));
                return;
            }
            // With no stone, the stone tid is sent as 0 and the buy flag as 1. With no god rock, 0
            // is sent in its place.
            mModel.RequestWashItem(mModel.mChoiceEquip.tid, mModel.buyEnchantRock ? 0 : mModel.mEnchantRock.tid,
                mModel.mChoiceGodRock == null ? 0 : mModel.mChoiceGodRock.tid, mModel.buyEnchantRock ? 1 : 0, "0");
        }

        /// <summary>The washed equipment with its candidate attributes (wash_add); a stone was used.</summary>
        private void OnShowReplace(object data)
        {
            // Counts are lowered locally instead of refetched: one stone when none was bought, and
            // one god rock when one was chosen. For example, a stack of 3 stones shows 2 once
            // RefreshStone rebuilds the lists.
            ItemValue item = data as ItemValue;
            if (!mModel.buyEnchantRock)
            {
                mModel.mEnchantRock.num--;
                mGlobalModel.RefreshEquip(mModel.mEnchantRock);
            }
            if (mModel.mChoiceGodRock != null)
            {
                mModel.mChoiceGodRock.num--;
                mGlobalModel.RefreshEquip(mModel.mChoiceGodRock);
                // The used rock is cleared, so the next wash won't send it again unless it is
                // picked anew.
                OnChoiceGodRock(null);
            }
            RefreshStone();
            mLblNew.text = string.Format(XmlModel.GetLanguage("smithy_enchant_new"), GetWashText(item.wash_add));
            ShowReplace(true);
        }

        private void OnReplaceSuccess(object data)
        {
            // Each returned piece's final attributes are copied onto the global item with the same
            // tid. Pieces not found there are skipped.
            ItemValue[] list = data as ItemValue[];
            if (list != null)
            {
                foreach (ItemValue item in list)
                {
                    ItemValue own = mGlobalModel.GetEquipByTID(item.tid);
                    if (own != null) own.wash_finall = item.wash_finall;
                }
            }
            // Redraws the old attributes from mChoiceEquip and clears the candidate line,
            // returning the tab to its state before the wash.
            mLblOld.text = string.Format(XmlModel.GetLanguage("smithy_enchant_old"), GetWashText(mModel.mChoiceEquip.wash_finall));
            mLblNew.text = string.Empty;
            ShowReplace(false);
            LabelAlert.Show(XmlModel.GetLanguage(mModel.isReplace ? "smithy_enchant_replaced" : "smithy_enchant_kept"));
        }

        private void OnOpenGemShop(object data)
        {
            LabelAlert.Show(XmlModel.GetLanguage("shop_nogold"));
        }

        /// <summary>As the item tips show them: cv 1 from XmlEnchant as value/10 %, cv 2 from XmlEnchantSkill as value*10.</summary>
        private string GetWashText(WashTempValue[] wash)
        {
            // Null or empty attributes give the "none" text instead of an empty label.
            if (wash == null || wash.Length == 0) return XmlModel.GetLanguage("smithy_enchant_none");
            List<string> parts = new List<string>();
            foreach (WashTempValue w in wash)
            {
                // For example, cv 2 with value "3" appends 30 after the skill description. Any
                // other cv with value "85" appends 8%, because integer division drops the
                // remainder. int.Parse throws on a value that isn't numeric.
                if (w.cv == 2) parts.Add(XmlModel.Get<XmlEnchantSkill>(w.type).description + int.Parse(w.value) * 10);
                else parts.Add(XmlModel.Get<XmlEnchant>(w.type).description + int.Parse(w.value) / 10 + "%");
            }
            return string.Join(", ", parts.ToArray());
        }
    }
}
