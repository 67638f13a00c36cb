/*
 * Runs the smithy's strengthen tab. On Start it asks the model for the equipment list and shows it
 * in a selectable list, then sends one-level or ten-level strengthen requests for the selected
 * piece. Both the list reply and the strengthen reply arrive through model observers and copy
 * intensifyLv onto the matching global items. mSelect holds the piece shown in the info panel.
 * Checks against the lord's level and the user's silver run before each request, and the silver
 * label is redrawn on the global model's UpdateResource event.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Smithy tab "strengthen": the equipment list (5/6 type 1); the chosen piece is strengthened once
    /// (5/7) or ten times (5/15) for silver (XmlStrengthenGlod per level), never above the lord's level.
    /// </summary>
    public class SmithyStrengthenController
    {
        private global::SmithyStrengthenController mView;
        private SmithyModel mModel;
        private GlobalModel mGlobalModel;
        private UIListContent mList;
        private ListCollection mCollection;
        private ItemValue mSelect;
        private UILabel mLblName;
        private UILabel mLblLv;
        private UILabel mLblCost;
        private UILabel mLblSilver;

        public SmithyStrengthenController(global::SmithyStrengthenController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<SmithyModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            // Observers are added before RequestOpenSmithyStrengthenView, so its reply has a
            // handler when it arrives.
            mModel.AddObserver(SmithyEventType.OPEN_SMITHY_STRENGTHEN_VIEW, OnOpenView);
            mModel.AddObserver(SmithyEventType.STRENG_SUEECSS, OnStrengthen);
            mGlobalModel.AddObserver("UpdateResource", OnUpdateResource);
            InitView();
            InitEvent();
            mModel.RequestOpenSmithyStrengthenView();

            // During the guide, this tells the guide model that the strengthen tab was opened.
            if (GlobalModel.GetUser().isGuide)
            {
                ModelManager.GetModel<GuideModel>().NotifyAnObserver("OpenSmithy");
            }
        }

        private void InitView()
        {
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("SmithyItemEquipmentRender", "Smithy");
            mList.eventHandler = OnSelectItem;
            mCollection = new ListCollection();
            mList.DataProvider = mCollection;
            mLblName = UnityHelper.GetLabel(mView.transform, "Info/LblName");
            mLblLv = UnityHelper.GetLabel(mView.transform, "Info/LblLv");
            mLblCost = UnityHelper.GetLabel(mView.transform, "Info/LblCost");
            mLblSilver = UnityHelper.GetLabel(mView.transform, "Info/LblSilver");
            UnityHelper.GetLabel(mView.transform, "Button/Label").text = XmlModel.GetLanguage("smithy_btn_once");
            UnityHelper.GetLabel(mView.transform, "Info/BtnTen/Label").text = XmlModel.GetLanguage("smithy_btn_ten");
            // Fills the silver label once at start. Later changes arrive through UpdateResource.
            OnUpdateResource(null);
        }

        private void InitEvent()
        {
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "Button")).onClick = OnClickOnce;
            UIEventListener.Get(UnityHelper.GetObject(mView.transform, "Info/BtnTen")).onClick = OnClickTen;
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver(SmithyEventType.OPEN_SMITHY_STRENGTHEN_VIEW, OnOpenView);
            mModel.RemoveObserver(SmithyEventType.STRENG_SUEECSS, OnStrengthen);
            mGlobalModel.RemoveObserver("UpdateResource", OnUpdateResource);
        }

        private void OnOpenView(object data)
        {
            // The list is rebuilt from scratch on each reply. A null or wrongly typed reply leaves
            // it empty.
            mCollection.Clear();
            ItemValue[] list = data as ItemValue[];
            if (list == null) return;
            foreach (ItemValue item in list)
            {
                // The smithy's list is the server's latest word on strengthen levels.
                ItemValue own = mGlobalModel.GetEquipByTID(item.tid);
                if (own != null) own.intensifyLv = item.intensifyLv;
                // The global item is listed when one exists, so later level updates to it show in
                // the list. Otherwise the reply's own item is used.
                mCollection.Add(own ?? item);
            }
            // The first piece is selected automatically, so the info panel is filled whenever the
            // list has entries.
            if (mCollection.Count > 0) OnSelectItem("Select", mCollection[0]);
        }

        private void OnSelectItem(string type, object data)
        {
            ItemValue item = data as ItemValue;
            if (item == null) return;
            // Exactly one entry ends up flagged isSelect, matched by reference.
            foreach (object o in mCollection) (o as ItemValue).isSelect = o == item;
            mSelect = item;
            // Reassigning the same collection makes the list redraw with the new flags.
            mList.DataProvider = mCollection;
            ShowInfo();
        }

        private void ShowInfo()
        {
            if (mSelect == null) return;
            XmlEquip xml = XmlModel.Get<XmlEquip>(mSelect.item_id);
            mLblName.text = ColorConfig.QulityStr[xml.quality_id] + xml.item_name + "[-]";
            // The level shows as current / lord level, because the lord's level is the cap for
            // strengthening.
            mLblLv.text = XmlModel.GetLanguage("smithy_lv") + mSelect.intensifyLv + " / " + GlobalModel.GetUser().level;
            mLblCost.text = string.Format(XmlModel.GetLanguage("smithy_cost"), GetCost(mSelect.intensifyLv, 1));
        }

        private void OnUpdateResource(object data)
        {
            mLblSilver.text = string.Format(XmlModel.GetLanguage("smithy_silver"), GlobalModel.GetUser().silver);
        }

        /// <summary>Silver for the next `times` levels (up to the lord's level).</summary>
        private int GetCost(int level, int times)
        {
            int cost = 0;
            // Sums the per-level costs for levels level+1 up to level+times, stopping at the
            // lord's level. Levels with no row add nothing. Example: level 8, times 10, lord level
            // 12 sums the rows for levels 9 to 12, four rows in all.
            for (int lv = level + 1; lv <= level + times && lv <= GlobalModel.GetUser().level; lv++)
            {
                XmlStrengthenGlod xml = XmlModel.Get<XmlStrengthenGlod>(lv.ToString());
                if (xml != null) cost += int.Parse(xml.cost_client);
            }
            return cost;
        }

        private bool CanStrengthen(int times)
        {
            if (mSelect == null) return false;
            // The cap is checked before silver, so a maxed piece shows the max-level alert even
            // when silver is short.
            if (mSelect.intensifyLv >= GlobalModel.GetUser().level)
            {
                LabelAlert.Show(XmlModel.GetLanguage("smithy_maxlv"));
                return false;
            }
            // For ten times, the check needs silver for every level up to the cap, not only the
            // next one.
            if (GetCost(mSelect.intensifyLv, times) > GlobalModel.GetUser().silver)
            {
                LabelAlert.Show(XmlModel.GetLanguage("smithy_nosilver"));
                return false;
            }
            return true;
        }

        private void OnClickOnce(GameObject go)
        {
            AudioManager.PlayButtonSound();
            if (CanStrengthen(1)) mModel.RequestStrengthenEquip(mSelect.tid);
        }

        private void OnClickTen(GameObject go)
        {
            AudioManager.PlayButtonSound();
            if (CanStrengthen(10)) mModel.RequestStrengthenTenTimesEquip(mSelect.tid);
        }

        /// <summary>The reply gives the strengthened pieces (or the server's message key).</summary>
        private void OnStrengthen(object data)
        {
            // A string reply is a language key. It is shown and nothing else is updated.
            if (data is string)
            {
                LabelAlert.Show(XmlModel.GetLanguage(data as string));
                return;
            }
            ResultStrengthenListValue result = data as ResultStrengthenListValue;
            if (result.listVO == null) return;
            foreach (ItemValue item in result.listVO)
            {
                ItemValue own = mGlobalModel.GetEquipByTID(item.tid);
                if (own != null) own.intensifyLv = item.intensifyLv;
                // mSelect is updated separately because it may be the reply's own item rather than
                // a global one.
                if (mSelect != null && mSelect.tid == item.tid) mSelect.intensifyLv = item.intensifyLv;
            }
            // Counts as a crit when any entry of is_crit equals 1. For example, ten results
            // containing a single 1 still show the crit message.
            bool crit = result.is_crit != null && System.Array.IndexOf(result.is_crit, 1) >= 0;
            LabelAlert.Show(string.Format(XmlModel.GetLanguage(crit ? "smithy_crit" : "smithy_strengthen_success"), mSelect.intensifyLv));
            mList.DataProvider = mCollection;
            ShowInfo();
        }
    }
}
