/*
 * Runs one upgrade tab of the meeting hall, in business or military mode set by the constructor
 * flag. The constructor registers observers, sets up the list and the develop button, and requests
 * the tab's data right away. Each reply rebuilds the heads and keeps the earlier selection by id,
 * or else selects the first. The selected item's current and next XmlTechnology rows fill the
 * labels. The develop button checks the next row, the hall level and the silver before sending the
 * upgrade. When "UpBusiness" answers a request this instance sent, it shows a message and requests
 * the data again. Destroy removes the observers.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// What the meeting hall's commerce and military tabs share: heads (UIMeetingHeadItemRenderer)
    /// of the items the server lists, the selected one's level, effect and cost (XmlTechnology, key
    /// "id_level"), and the "develop" button. Developing needs the next row, the hall's level
    /// (upgrade_limit) and the gold (cost); otherwise the game's message shows and nothing is sent.
    /// </summary>
    public class MeetingUpgradeList
    {
        private readonly Transform mView;
        private readonly bool mIsBusiness;
        private readonly TrainingModel mModel;
        private readonly ListCollection mCollection = new ListCollection();
        /// <summary>
        /// Holds a BusinessViewData or a MilitaryViewData depending on mIsBusiness; Id, Level and
        /// SetSelect cast it by that flag.
        /// </summary>
        private object mSelect;
        private bool mSent; // both tabs hear "UpBusiness": only the one that asked answers it

        public MeetingUpgradeList(Transform view, bool isBusiness)
        {
            mView = view;
            mIsBusiness = isBusiness;
            mModel = ModelManager.GetModel<TrainingModel>();
            mModel.AddObserver(isBusiness ? "businessView" : "teconologyView", OnOpenView);
            mModel.AddObserver("UpBusiness", OnUpgraded);
            UIListContent list = UnityHelper.Get<UIListContent>(view, "ScrollView/ListContent");
            list.ItemRenderer = AssetManager.LoadAtModule("MeetingHeadItemRenderer", "Meeting");
            list.eventHandler = OnClickHead;
            list.DataProvider = mCollection;
            UnityHelper.GetLabel(view, "btnUp/Label").text = XmlModel.GetLanguage("meeting_up");
            EventDelegate.Add(UnityHelper.GetButton(view, "btnUp").onClick, OnClickUp);
            // The first request goes out only after the observers are registered, so the reply is
            // heard.
            Request();
        }

        private void Request()
        {
            if (mIsBusiness)
                mModel.requestBusinessOpenView();
            else
                mModel.requestMilitaryOpenView();
        }

        private int Id(object data)
        {
            // The cast follows mIsBusiness, so each mode reads only its own kind of item.
            return mIsBusiness ? (data as BusinessViewData).busValue.business_id : (data as MilitaryViewData).militaryValue.tech_id;
        }

        private int Level(object data)
        {
            return mIsBusiness ? (data as BusinessViewData).busValue.cur_level : (data as MilitaryViewData).militaryValue.cur_level;
        }

        private void OnOpenView(object data)
        {
            // The selected id is saved before the clear, or 0 when nothing is selected.
            int selected = mSelect == null ? 0 : Id(mSelect);
            mCollection.Clear();
            // Reset so Select does not unhighlight an item from the discarded list.
            mSelect = null;
            if (mIsBusiness)
            {
                foreach (BusinessValue value in data as BusinessValue[])
                {
                    BusinessViewData item = new BusinessViewData();
                    item.busValue = value;
                    // The row with the saved id is selected again, so business 4, for example,
                    // stays highlighted after a refresh.
                    Add(item, value.business_id == selected);
                }
            }
            else
            {
                foreach (MilitaryValue value in data as MilitaryValue[])
                {
                    MilitaryViewData item = new MilitaryViewData();
                    item.militaryValue = value;
                    Add(item, value.tech_id == selected);
                }
            }
            // Falls back to the first row when the saved id is missing or nothing was selected.
            if (mSelect == null && mCollection.Count > 0)
                Select(mCollection[0]);
            ShowSelect();
        }

        private void Add(object item, bool select)
        {
            mCollection.Add(item);
            if (select) Select(item);
        }

        private void Select(object item)
        {
            if (mSelect != null) SetSelect(mSelect, false);
            mSelect = item;
            SetSelect(item, true);
        }

        private void SetSelect(object item, bool select)
        {
            if (mIsBusiness) (item as BusinessViewData).isSelect = select;
            else (item as MilitaryViewData).isSelect = select;
            // Redraws the row so the change in highlight shows.
            mCollection.UpdateItem(item);
        }

        private void OnClickHead(string type, object data)
        {
            Select(data);
            ShowSelect();
        }

        private XmlTechnology Row(int level)
        {
            // Rows are keyed "id_level", so item 12 at level 3 reads "12_3".
            return XmlModel.Get<XmlTechnology>(Id(mSelect) + "_" + level);
        }

        private void ShowSelect()
        {
            if (mSelect == null) return;
            XmlTechnology cur = Row(Level(mSelect));
            XmlTechnology next = Row(Level(mSelect) + 1);
            UnityHelper.GetLabel(mView, "lbName").text = cur == null ? string.Empty : cur.name;
            UnityHelper.GetLabel(mView, "lbLevel").text = string.Format(XmlModel.GetLanguage("city_level"), Level(mSelect));
            UnityHelper.GetLabel(mView, "lbDesc").text = cur == null ? string.Empty : cur.description;
            // A missing next row means the top level, so the max text replaces the cost and the
            // hall level needed.
            UnityHelper.GetLabel(mView, "lbCost").text = next == null ? XmlModel.GetLanguage("meeting_max")
                : string.Format(XmlModel.GetLanguage("meeting_cost"), next.cost, next.upgrade_limit);
        }

        private void OnClickUp()
        {
            if (mSelect == null) return;
            XmlTechnology next = Row(Level(mSelect) + 1);
            int limit, cost;
            // Both values are parsed from text and stay 0 when there is no row or the text is not
            // a number; the null check below deals with a missing row first.
            int.TryParse(next == null ? "" : next.upgrade_limit, out limit);
            int.TryParse(next == null ? "" : next.cost, out cost);
            // The checks run in order: top level, hall level, silver. For example, an
            // upgrade_limit of 60 with the hall at level 55 shows the limit message with 60, and
            // nothing is sent.
            if (next == null)
                LabelAlert.Show(XmlModel.GetLanguage("meeting_max"));
            else if (ModelManager.GetModel<CityModel>().meetingLevel < limit)
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("meeting_limit"), limit));
            else if (GlobalModel.GetUser().silver < cost)
                LabelAlert.Show(XmlModel.GetLanguage("city_nogold"));
            else
            {
                // Set before sending, so this instance answers the "UpBusiness" reply and the
                // other tab's instance, whose flag is false, ignores it.
                mSent = true;
                if (mIsBusiness)
                    mModel.requestUpBusiness(Id(mSelect));
                else
                    mModel.requestUpMilitary(Id(mSelect));
            }
        }

        private void OnUpgraded(object data)
        {
            if (!mSent) return;
            // Cleared so that later "UpBusiness" notices this tab did not cause are ignored.
            mSent = false;
            LabelAlert.Show(XmlModel.GetLanguage("meeting_upok"));
            // Asks for the tab's data again so the new level shows; OnOpenView keeps the selection
            // by id.
            Request();
        }

        public void Destroy()
        {
            // The event name is chosen by the same flag as in the constructor, so the right
            // observer is removed.
            mModel.RemoveObserver(mIsBusiness ? "businessView" : "teconologyView", OnOpenView);
            mModel.RemoveObserver("UpBusiness", OnUpgraded);
        }
    }
}
