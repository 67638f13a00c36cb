/*
 * Fills the evocation result popup from data held on its view: the hero's name in its quality
 * colour, the star counts before and after, and three added stat values. A click anywhere on the
 * popup removes it.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Popup after an evocation: the hero, its stars before and after ("old|new") and the stats added; a click closes it.
    /// </summary>
    public class TavernEvoctionSuccessPopup
    {
        private global::TavernEvoctionSuccessPopup mView;

        public TavernEvoctionSuccessPopup(global::TavernEvoctionSuccessPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            UIEventListener.Get(mView.gameObject).onClick = delegate { PopupManager.RemovePopup(mView.gameObject, true); };
        }

        public void CommitData()
        {
            // Nothing is drawn until the view holds data.
            if (mView.mData == null) return;
            XmlHero xml = XmlModel.Get<XmlHero>(mView.mData.hero.hero_id);
            // strData needs at least two '|'-separated parts. For example, "3|4" shows 3 stars
            // before and 4 after.
            string[] stars = mView.strData.Split('|');
            UnityHelper.GetLabel(mView.transform, "LblName").text = ColorConfig.QulityStr[xml.quality_id] + xml.name + "[-]";
            UnityHelper.GetLabel(mView.transform, "LblStar").text = string.Format(XmlModel.GetLanguage("tavern_evoke_star"), stars[0], stars[1]);
            // Without addNums, three zeros are shown.
            int[] add = mView.addNums ?? new int[3];
            UnityHelper.GetLabel(mView.transform, "LblAdd").text = string.Format(XmlModel.GetLanguage("tavern_evoke_add"), add[0], add[1], add[2]);
        }

        public void OnDestroy()
        {
        }
    }
}
