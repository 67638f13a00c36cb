/*
 * Shows one city's holder, defence, attack state and gain, read from configuration by the model's
 * nowCityID and from the view's data, and maps its nine buttons to model requests. Each reply
 * comes back as a model notification, registered in Start and removed in OnDestroy, which opens
 * the matching popup. The kill and build rankings share one popup and are told apart by a flag.
 * The view's data can hold either base city info or earnings info, and CommitData checks for the
 * earnings type first. mInfo keeps the last base info for the details popup and the holder check.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// A famous city's contest (FamilyModel.nowCityID; BattleCityInfoBaseListValue, or BattleCityIncomeInfoListValue
    /// for its earnings): who holds it, its defence and troops, who attacks it, its earnings (XmlCityGain). From here
    /// the family war (FamilyCityWarPopup: declared families, tokens), the line-up (FamilyCityRedyPopup), the reports
    /// (FamilyCityReportPopup), the kill and build rankings (FamilyCityKillBangPopup), the rewards (FamilyCityAwardPopup)
    /// and the details (FamilyCityMessagePopup); the holders collect the earnings. A player without a family only looks.
    /// </summary>
    public class FamilyCityPopup
    {
        /// <summary>
        /// Object names of the buttons; each name also forms its label key as family_city plus the
        /// name.
        /// </summary>
        private static readonly string[] BUTTONS = { "BtnWar", "BtnRedy", "BtnReport", "BtnKill", "BtnBuild", "BtnEarning", "BtnCollect", "BtnAward", "BtnMessage" };
        private global::FamilyCityPopup mView;
        private FamilyModel mModel;
        private BattleCityInfoBaseListValue mInfo;

        public FamilyCityPopup(global::FamilyCityPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            foreach (string name in BUTTONS)
            {
                // A local copy on each pass, so each delegate captures its own button name.
                string button = name;
                UnityHelper.GetLabel(mView.transform, button + "/Label").text = XmlModel.GetLanguage("family_city" + button);
                EventDelegate.Add(UnityHelper.GetButton(mView.transform, button).onClick, delegate { OnClick(button); });
            }
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
            mModel.AddObserver("openCityWarAll", OnWar);
            mModel.AddObserver("openCityRedy", OnRedy);
            mModel.AddObserver("openCityReport", OnReport);
            mModel.AddObserver("openCityKillBang", OnKillBang);
            mModel.AddObserver("openCityBuildBang", OnBuildBang);
            mModel.AddObserver("openCityAward", OnAward);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("openCityWarAll", OnWar);
            mModel.RemoveObserver("openCityRedy", OnRedy);
            mModel.RemoveObserver("openCityReport", OnReport);
            mModel.RemoveObserver("openCityKillBang", OnKillBang);
            mModel.RemoveObserver("openCityBuildBang", OnBuildBang);
            mModel.RemoveObserver("openCityAward", OnAward);
            if (global::FamilyCityPopup.mInstance == mView) global::FamilyCityPopup.mInstance = null;
        }

        public void CommitData()
        {
            XmlCityGain city = XmlModel.Get<XmlCityGain>(mModel.nowCityID);
            UnityHelper.GetLabel(mView.transform, "Title").text = city.city_name;
            UnityHelper.GetLabel(mView.transform, "LblGain").text = string.Format(XmlModel.GetLanguage("family_cityGain"), city.award);
            BattleCityIncomeInfoListValue income = mView.mData as BattleCityIncomeInfoListValue;
            // Earnings data updates only the earnings label and returns. mInfo and the other
            // labels keep the values from the previous base info.
            if (income != null)
            {
                UnityHelper.GetLabel(mView.transform, "LblEarning").text = string.Format(XmlModel.GetLanguage("family_cityEarning"), income.CurHour, TimeHelper.GetString(income.RemainTime));
                return;
            }
            mInfo = mView.mData as BattleCityInfoBaseListValue;
            // If the data is neither type, nothing else changes.
            if (mInfo == null) return;
            BattleCityOneValue holder = mInfo.OccupationInfo;
            // A missing holder or an empty FamilyName reads as no owner.
            UnityHelper.GetLabel(mView.transform, "LblOwner").text = holder == null || string.IsNullOrEmpty(holder.FamilyName) ? XmlModel.GetLanguage("family_cityNoOwner")
                : string.Format(XmlModel.GetLanguage("family_cityOwner"), holder.FamilyName, holder.Nickname, holder.Day);
            UnityHelper.GetLabel(mView.transform, "LblDefence").text = holder == null ? string.Empty : string.Format(XmlModel.GetLanguage("family_cityDefence"), holder.Citydf, holder.Armyforces);
            // An empty attacker name shows the idle status. Otherwise the label shows the attacker
            // and the remaining CutDown time.
            UnityHelper.GetLabel(mView.transform, "LblState").text = string.IsNullOrEmpty(mInfo.FamilyNameAtt) ? XmlModel.GetLanguage("family_cityDetailsStatus0")
                : string.Format(XmlModel.GetLanguage("family_cityAttacked"), mInfo.FamilyNameAtt, TimeHelper.GetString(mInfo.CutDown));
            // Base info clears any earnings text left from an earlier earnings reply.
            UnityHelper.GetLabel(mView.transform, "LblEarning").text = string.Empty;
        }

        private void OnClick(string button)
        {
            AudioManager.PlayButtonSound();
            int id = mModel.nowCityID;
            if (button == "BtnMessage")
            {
                // The details button skips all checks and opens with the current mInfo.
                FamilyCityMessagePopup.Show(mInfo);
                return;
            }
            // Without a family, only report, kill and build pass. Earnings and collect also need a
            // nonzero IsMain; for example, a family with IsMain 0 gets the not-holder message.
            string tip = GlobalModel.GetUser().family_id == 0 && button != "BtnReport" && button != "BtnKill" && button != "BtnBuild" ? "family_cityNoFamily"
                : (button == "BtnEarning" || button == "BtnCollect") && mInfo.IsMain == 0 ? "family_cityNotHolder" : null;
            if (tip != null)
            {
                LabelAlert.Show(XmlModel.GetLanguage(tip));
                return;
            }
            // Each case only sends a request; the popup opens when the matching notification
            // arrives.
            switch (button)
            {
                case "BtnWar": mModel.RequestOpenCityWarAllFamily(id); break;
                case "BtnRedy": mModel.RequestOpenCityApply(id); break;
                case "BtnReport": mModel.RequestOpenCityWarReport(id); break;
                case "BtnKill": mModel.RequestOpenCityWarKill(id); break;
                case "BtnBuild": mModel.RequestOpenCityWarBuild(id); break;
                case "BtnEarning": mModel.RequestOpenCityWarEarning(id); break;
                case "BtnCollect": mModel.RequestGetEarning(id); break;
                case "BtnAward": mModel.RequestOpenCityWarAward(id); break;
            }
        }

        private void OnWar(object data) { FamilyCityWarPopup.Show(data); }

        private void OnRedy(object data) { global::FamilyCityRedyPopup.Show(data as BattleCityApplyInfoListValue); }

        private void OnReport(object data) { global::FamilyCityReportPopup.Show(data as BattleCityReportInfoListValue); }

        /// <summary>
        /// true selects the kill ranking and false the build ranking in the same popup.
        /// </summary>
        private void OnKillBang(object data) { FamilyCityKillBangPopup.Show(data as FamilyBattleCityRankingInfoValue, true); }

        private void OnBuildBang(object data) { FamilyCityKillBangPopup.Show(data as FamilyBattleCityRankingInfoValue, false); }

        private void OnAward(object data) { FamilyCityAwardPopup.Show(data as FamilyBattleTeamAwardValue); }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyCityPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }
    }
}
