/*
 * Builds the talent screen for one hero and re-rolls its talents through GeneralsModel.ReHeroUp
 * while keeping up to two locked ones. The owner must call HeroData before CommitData. The first
 * CommitData finds the widgets, wires the buttons and subscribes to "updatetalent"; later calls
 * only redraw. The hero's talent ids live in talent_id_arr as one underscore-joined string, and
 * every redraw rebuilds the heads and the name line from it and from mLocks. A head click toggles
 * a lock and redraws, and the server reply rewrites talent_id_arr, drops locks that vanished and
 * redraws again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Re-rolls a hero's talents (GeneralsModel.ReHeroUp): a talent head click locks or unlocks it (at most
    /// two locked, kept by the re-roll); the reply's talents replace the hero's.
    /// </summary>
    public class GeneralsTalentManagePopup
    {
        private const int MAX_LOCK = 2;
        private global::GeneralsTalentManagePopup view;
        private GeneralsModel mModel;
        private GeneralsItemValue mHero;
        private UIListContent mList;
        private UILabel mLblName, mLblTalents;
        /// <summary>
        /// Talent ids in the order they were locked. OnClickTalent refuses a third lock, so this
        /// holds at most MAX_LOCK ids, and OnClickRefresh sends the first two.
        /// </summary>
        private List<int> mLocks = new List<int>();

        public GeneralsTalentManagePopup(global::GeneralsTalentManagePopup view)
        {
            this.view = view;
        }

        public void HeroData(GeneralsItemValue value)
        {
            mHero = value;
        }

        public void CommitData()
        {
            // mList doubles as the set-up flag. Clicks and replies call CommitData again, and this
            // check keeps those calls from adding the button handlers and the observer a second
            // time.
            if (mList == null)
            {
                mModel = ModelManager.GetModel<GeneralsModel>();
                mList = UnityHelper.Get<UIListContent>(view.transform, "Talents/ListContent");
                mList.ItemRenderer = AssetManager.LoadAtModule("GeneralsTalentHeadItem", "Generals");
                mList.eventHandler = OnClickTalent;
                mLblName = UnityHelper.GetLabel(view.transform, "LblName");
                mLblTalents = UnityHelper.GetLabel(view.transform, "LblTalents");
                UnityHelper.GetLabel(view.transform, "BtnRefresh/Label").text = XmlModel.GetLanguage("generalsHeroPopu_chongxiu");
                EventDelegate.Add(UnityHelper.GetButton(view.transform, "BtnRefresh").onClick, OnClickRefresh);
                EventDelegate.Add(UnityHelper.GetButton(view.transform, "BtnDesc").onClick, OnClickDesc);
                EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnClose").onClick, () => PopupManager.RemovePopup(view.gameObject));
                mModel.AddObserver("updatetalent", OnUpdateTalent);
            }
            // mHero must already be set by HeroData; the hero's id picks the XmlHero row for the
            // name.
            XmlHero xml = XmlModel.Get<XmlHero>(mHero.hero.hero_id);
            mLblName.text = xml.name;
            ListCollection heads = new ListCollection();
            List<string> names = new List<string>();
            foreach (string id in Talents())
            {
                GeneralsTalentHeadData data = new GeneralsTalentHeadData();
                data.spriteName = id;
                // Each piece of talent_id_arr must parse as an int. The same text serves as the
                // head's sprite name, the lock key and the XmlTalent key.
                data.isLock = mLocks.Contains(int.Parse(id));
                data.isSelect = data.isLock;
                data.isLight = true;
                heads.Add(data);
                XmlTalent talent = XmlModel.Get<XmlTalent>(int.Parse(id));
                // Locked talents get a "[lock]" prefix. If no XmlTalent row exists, the raw id is
                // shown, so talents 3 and 7 with 7 locked and no row for 3 read "3, [lock]"
                // followed by 7's name.
                names.Add((data.isLock ? "[lock]" : "") + (talent != null ? talent.name : id));
            }
            mList.DataProvider = heads;
            mLblTalents.text = string.Join(", ", names.ToArray());
        }

        public void OnDestroy()
        {
            if (mModel != null)
            {
                mModel.RemoveObserver("updatetalent", OnUpdateTalent);
            }
        }

        private string[] Talents()
        {
            // A null or empty string gives zero talents rather than the one empty piece that Split
            // would return, so callers can test Length.
            return string.IsNullOrEmpty(mHero.hero.talent_id_arr) ? new string[0] : mHero.hero.talent_id_arr.Split('_');
        }

        private void OnClickTalent(string type, object data)
        {
            // spriteName carries the talent id, as set in CommitData.
            int id = int.Parse((data as GeneralsTalentHeadData).spriteName);
            if (mLocks.Contains(id))
            {
                mLocks.Remove(id);
            }
            else if (mLocks.Count >= MAX_LOCK)
            {
                // At the limit a new lock is refused with a notice and the screen is not redrawn.
                LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_lockmax"));
                return;
            }
            else
            {
                mLocks.Add(id);
            }
            // Redraws so the head's lock mark and the "[lock]" prefix follow the change.
            CommitData();
        }

        private void OnClickDesc()
        {
            // Only the first talent is passed to the description popup.
            string[] talents = Talents();
            if (talents.Length > 0)
            {
                GeneralsTalentHeadData data = new GeneralsTalentHeadData();
                data.spriteName = talents[0];
                GeneralsTalentDescPopup.Show(data);
            }
        }

        private void OnClickRefresh()
        {
            if (Talents().Length == 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_notalent"));
                return;
            }
            // Unused lock slots go out as 0, so locks [7] send (hero, 7, 0) and no locks send
            // (hero, 0, 0).
            mModel.ReHeroUp(mHero.hero.hero_id, mLocks.Count > 0 ? mLocks[0] : 0, mLocks.Count > 1 ? mLocks[1] : 0);
        }

        private void OnUpdateTalent(object data)
        {
            // The reply is expected to be an int[] of the new talent ids. Any other payload skips
            // the update but still shows the success notice and redraws.
            int[] talents = data as int[];
            if (talents != null)
            {
                List<string> ids = new List<string>();
                for (int i = 0; i < talents.Length; i++)
                {
                    ids.Add(talents[i].ToString());
                }
                mHero.hero.talent_id_arr = string.Join("_", ids.ToArray());
                // Keeps only locks still present in the new talents, so locks [3, 7] and a reply
                // of [7, 9] leave [7].
                mLocks.RemoveAll(id => !ids.Contains(id.ToString()));
            }
            LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_talentok"));
            CommitData();
        }
    }
}
