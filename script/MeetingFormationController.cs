/*
 * Shows the player's formations as heads, along with the selected one's name, level, bonus and
 * next-level cost, and lets the player level it up or make it active. The heads come from
 * GlobalModel.mFormImg. The list is rebuilt on Start, on a "GetInfo" notice that carries formation
 * data, and on "ChangeFormCallBack". Each rebuild keeps the previously selected formation by id,
 * or else selects the active one, or else the first. A successful level-up shows a message and
 * asks GlobalModel to request its view again.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Meeting hall tab "formations": the player's formations (UIMeetingHeadItemRenderer), the
    /// selected one's name, level and bonus (XmlFormation, XmlUpdateFormation "id_level"). "Level
    /// up" needs a next row and its gold; "Use" makes it the active formation unless it already is.
    /// </summary>
    public class MeetingFormationController
    {
        private global::MeetingFormationController mView;
        private GlobalModel mGlobalModel;
        private GeneralsModel mGeneralsModel;
        /// <summary>
        /// Created once and kept as the list's data provider; each rebuild clears and refills it
        /// rather than replacing it.
        /// </summary>
        private readonly ListCollection mCollection = new ListCollection();
        /// <summary>
        /// The highlighted formation; its form_id is what a rebuild uses to restore the selection.
        /// </summary>
        private FormData mSelect;

        public MeetingFormationController(global::MeetingFormationController view)
        {
            mView = view;
        }

        public void Start()
        {
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mGeneralsModel = ModelManager.GetModel<GeneralsModel>();
            mGlobalModel.AddObserver("GetInfo", OnOpenView);
            mGeneralsModel.AddObserver("Update_formation", OnUpdated);
            mGeneralsModel.AddObserver("ChangeFormCallBack", OnOpenView);
            Transform t = mView.transform;
            UIListContent list = UnityHelper.Get<UIListContent>(t, "ScrollView/ListContent");
            list.ItemRenderer = AssetManager.LoadAtModule("MeetingHeadItemRenderer", "Meeting");
            list.eventHandler = OnClickHead;
            list.DataProvider = mCollection;
            UnityHelper.GetLabel(t, "btnUp/Label").text = XmlModel.GetLanguage("meeting_up");
            UnityHelper.GetLabel(t, "btnUse/Label").text = XmlModel.GetLanguage("meeting_use");
            EventDelegate.Add(UnityHelper.GetButton(t, "btnUp").onClick, OnClickUp);
            EventDelegate.Add(UnityHelper.GetButton(t, "btnUse").onClick, OnClickUse);
            // Fills the list from what GlobalModel already holds; a null argument gets past the
            // type filter in OnOpenView.
            OnOpenView(null);
        }

        /// <summary>GlobalModel raises "GetInfo" for the levy info too; only formation lists matter here.</summary>
        private void OnOpenView(object data)
        {
            if (data != null && !(data is ResultFormListValue)) return;
            // 0 stands for "nothing chosen yet", and then the formation with is_on == 1 is
            // selected instead. For example, with formation 3 previously selected, the row with
            // form_id 3 is selected again even if another formation is active.
            int selected = mSelect == null ? 0 : mSelect.formValue.form_id;
            mCollection.Clear();
            // Reset before the loop so Select does not unhighlight an item from the discarded
            // list.
            mSelect = null;
            if (mGlobalModel.mFormImg == null) return;
            foreach (FormValue value in mGlobalModel.mFormImg)
            {
                FormData item = new FormData();
                item.formValue = value;
                mCollection.Add(item);
                // If several rows match, each Select unhighlights the one before, so the last
                // match stays selected.
                if (value.form_id == selected || (selected == 0 && value.is_on == 1)) Select(item);
            }
            // Falls back to the first row when neither the old id nor an active formation is in
            // the list.
            if (mSelect == null && mCollection.Count > 0) Select(mCollection[0] as FormData);
            ShowSelect();
        }

        private void Select(FormData item)
        {
            if (mSelect != null)
            {
                mSelect.isSelect = false;
                mCollection.UpdateItem(mSelect);
            }
            mSelect = item;
            item.isSelect = true;
            mCollection.UpdateItem(item);
        }

        private void OnClickHead(string type, object data)
        {
            Select(data as FormData);
            ShowSelect();
        }

        private XmlUpdateFormation Row(int level)
        {
            // Rows are keyed "formId_level", so formation 5 at level 2 reads "5_2"; the current
            // and next levels are looked up this way.
            return XmlModel.Get<XmlUpdateFormation>(mSelect.formValue.form_id + "_" + level);
        }

        private void ShowSelect()
        {
            if (mSelect == null) return;
            Transform t = mView.transform;
            FormValue form = mSelect.formValue;
            XmlFormation xml = XmlModel.Get<XmlFormation>(form.form_id);
            XmlUpdateFormation cur = Row(form.level);
            XmlUpdateFormation next = Row(form.level + 1);
            UnityHelper.GetLabel(t, "lbName").text = xml == null ? string.Empty : xml.name;
            UnityHelper.GetLabel(t, "lbLevel").text = string.Format(XmlModel.GetLanguage("city_level"), form.level);
            UnityHelper.GetLabel(t, "lbDesc").text = cur == null ? string.Empty : cur.description;
            // A missing next-level row means the top level has been reached, so the cost label
            // shows the max text instead.
            UnityHelper.GetLabel(t, "lbCost").text = next == null ? XmlModel.GetLanguage("meeting_max")
                : string.Format(XmlModel.GetLanguage("meeting_formcost"), next.cost, next.description);
            UnityHelper.GetLabel(t, "lbOn").text = XmlModel.GetLanguage(form.is_on == 1 ? "meeting_formon" : "meeting_formoff");
        }

        private void OnClickUp()
        {
            if (mSelect == null) return;
            XmlUpdateFormation next = Row(mSelect.formValue.level + 1);
            int cost;
            // The cost is parsed from text; with no next row, or with text that is not a number,
            // it stays 0.
            int.TryParse(next == null ? "" : next.cost, out cost);
            // The checks run in order: top level, then the player's silver against the cost, and
            // only then is the upgrade sent.
            if (next == null)
                LabelAlert.Show(XmlModel.GetLanguage("meeting_max"));
            else if (GlobalModel.GetUser().silver < cost)
                LabelAlert.Show(XmlModel.GetLanguage("city_nogold"));
            else
                mGeneralsModel.UpdateForm(mSelect.formValue.form_id);
        }

        private void OnClickUse()
        {
            if (mSelect == null) return;
            // Choosing the formation that is already active only shows a message; nothing is sent.
            if (mSelect.formValue.is_on == 1)
                LabelAlert.Show(XmlModel.GetLanguage("meeting_formon"));
            else
                mGeneralsModel.DoChangeForm(mSelect.formValue.form_id);
        }

        private void OnUpdated(object data)
        {
            LabelAlert.Show(XmlModel.GetLanguage("meeting_upok"));
            // Requests the info again so the new level can be shown.
            mGlobalModel.RequestOpenView();
        }

        public void OnDestroy()
        {
            // Both models are assigned together in Start, so this check covers OnDestroy running
            // before Start.
            if (mGlobalModel != null)
            {
                mGlobalModel.RemoveObserver("GetInfo", OnOpenView);
                mGeneralsModel.RemoveObserver("Update_formation", OnUpdated);
                mGeneralsModel.RemoveObserver("ChangeFormCallBack", OnOpenView);
            }
        }
    }
}
