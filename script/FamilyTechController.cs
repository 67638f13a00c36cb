/*
 * Runs the technology tab. Start subscribes to two FamilyModel events, seeds a placeholder
 * selection and requests all techs. OnAllTech rebuilds the list and keeps the chosen tech chosen,
 * OnTechLevelUp swaps in the levelled tech, and OnItemEvent moves the selection; all three end in
 * RefreshInfo, which draws the chosen tech from mModel.nowTechData. That model field is the shared
 * selection that the donate checks and the donate callback read, so it must point at an item of
 * the current list.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Family tab 2 "technology": the techs (19000101 is the development centre, whose level is the
    /// family's), the chosen one's level and progress (XmlTechExp), and donating (FamilyTechPopup).
    /// A tech must be open (XmlFamilyTechOpen.level), below its cap and, except the centre, below the
    /// family level; today's donations are limited.
    /// </summary>
    public class FamilyTechController
    {
        public const int CENTRE = 19000101;
        private global::FamilyTechController mView;
        private FamilyModel mModel;
        private UIListContent mList;

        public FamilyTechController(global::FamilyTechController view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/List");
            mList.ItemRenderer = AssetManager.LoadAtModule("FamilyTechItemRenderer", "Family");
            mList.eventHandler = OnItemEvent;
            UnityHelper.GetLabel(mView.transform, "BtnDonate/Label").text = XmlModel.GetLanguage("family_techDonate");
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnDonate").onClick, OnClickDonate);
            mModel.AddObserver("getAllTech", OnAllTech);
            mModel.AddObserver("techLevelUp", OnTechLevelUp);
            // Placeholder so that nowTechData is never null; its tid is the int default 0 unless
            // TechValue sets one, and that makes OnAllTech choose the first tech.
            mModel.nowTechData = new FamilyTechData { techValue = new TechValue() };
            mModel.RequestGetFamilyTech();
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("getAllTech", OnAllTech);
            mModel.RemoveObserver("techLevelUp", OnTechLevelUp);
        }

        private void OnAllTech(object data)
        {
            ListCollection list = new ListCollection();
            foreach (TechValue tech in (TechValue[])data)
            {
                FamilyTechData item = new FamilyTechData { techValue = tech };
                // The chosen tech stays chosen; the first one is chosen at first.
                item.isSelected = tech.tid == mModel.nowTechData.techValue.tid || (mModel.nowTechData.techValue.tid == 0 && list.Count == 0);
                // If the previous tid is missing from the new list, no row is chosen and
                // nowTechData keeps the old item.
                if (item.isSelected) mModel.nowTechData = item;
                list.Add(item);
            }
            mList.DataProvider = list;
            RefreshInfo();
            // The flag is cleared before reopening, so the donate popup opens once each time the
            // flag is set.
            if (mModel.isNeedResetTechPopup)
            {
                mModel.isNeedResetTechPopup = false;
                FamilyTechPopup.Show(mModel.nowTechData.techValue, OnDonate);
            }
        }

        private void OnTechLevelUp(object data)
        {
            // Replaces the value inside the chosen item, so the level-up is applied to whichever
            // tech is chosen at that moment.
            mModel.nowTechData.techValue = data as TechValue;
            mList.DataProvider.UpdateItem(mModel.nowTechData);
            RefreshInfo();
        }

        private void OnItemEvent(string type, object data)
        {
            // The old row is unmarked and redrawn before the selection moves, so both the old and
            // the new row are redrawn.
            mModel.nowTechData.isSelected = false;
            mList.DataProvider.UpdateItem(mModel.nowTechData);
            mModel.nowTechData = data as FamilyTechData;
            mModel.nowTechData.isSelected = true;
            mList.DataProvider.UpdateItem(mModel.nowTechData);
            RefreshInfo();
        }

        private static int Need(TechValue tech)
        {
            XmlTechExp exp = XmlModel.Get<XmlTechExp>(tech.lv);
            // XmlTechExp is looked up by the tech's current level. The centre needs level_exp and
            // the other techs need tech_exp; a missing row shows 0.
            return exp == null ? 0 : tech.tid == CENTRE ? exp.level_exp : exp.tech_exp;
        }

        private void RefreshInfo()
        {
            TechValue tech = mModel.nowTechData.techValue;
            // Offset from 19000100, so the centre 19000101 gives suffix 1 for its name and
            // description keys.
            int n = tech.tid - 19000100;
            UnityHelper.GetLabel(mView.transform, "Info/LblName").text = XmlModel.GetLanguage("family_techName" + n);
            UnityHelper.GetLabel(mView.transform, "Info/LblLevel").text = string.Format(XmlModel.GetLanguage("family_techLevel"), tech.lv, tech.max);
            UnityHelper.GetLabel(mView.transform, "Info/LblExp").text = string.Format(XmlModel.GetLanguage("family_techExp"), tech.cur, Need(tech));
            UnityHelper.GetLabel(mView.transform, "Info/LblDesc").text = XmlModel.GetLanguage("family_techDesc" + n);
            UnityHelper.GetLabel(mView.transform, "Info/LblToday").text = string.Format(XmlModel.GetLanguage("family_techToday"), mModel.donateCurNum, mModel.donateMaxNum);
        }

        private void OnClickDonate()
        {
            AudioManager.PlayButtonSound();
            TechValue tech = mModel.nowTechData.techValue;
            XmlFamilyTechOpen open = XmlModel.Get<XmlFamilyTechOpen>(tech.tid);
            string tip = null;
            // The checks run in order and the first failing one sets the tip: locked, at cap, at
            // or above the family level (the centre is exempt), today's limit reached. Example:
            // open.level 5 with family level 3 shows the locked tip with 5.
            if (open != null && open.level > mModel.levelTechData.lv)
                tip = string.Format(XmlModel.GetLanguage("family_techLocked"), open.level);
            else if (tech.lv >= tech.max)
                tip = XmlModel.GetLanguage("family_techMax");
            else if (tech.tid != CENTRE && tech.lv >= mModel.levelTechData.lv)
                tip = XmlModel.GetLanguage("family_techFamilyLevel");
            else if (mModel.donateCurNum >= mModel.donateMaxNum)
                tip = XmlModel.GetLanguage("family_techTodayFull");
            if (tip != null)
            {
                LabelAlert.Show(tip);
                return;
            }
            FamilyTechPopup.Show(tech, OnDonate);
        }

        private void OnDonate(string type, object data)
        {
            // The popup's result is unboxed as an int and sent with the chosen tech's id.
            mModel.RequestDonateTech(mModel.nowTechData.techValue.tid, (int)data);
        }
    }
}
