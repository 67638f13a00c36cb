/*
 * Shows the arena ranking popup. Start fills the title and my rank from the ArenaModel's stored
 * mMyRanking, binds the close button, observes Open_reward_view and asks for the ranking with
 * OpenPlayerRanking. OnRanking lists the players that come back. The observer is removed only in
 * OnClose.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The arena ranking: asks for the top lords and lists them (UIArenaRankingItemRender, whose view
    /// button opens the player's card), with my own rank.
    /// </summary>
    public class ArenaRankingPopup
    {
        private global::ArenaRankingPopup mView;
        private ArenaModel mModel;
        private UIListContent mList;

        public ArenaRankingPopup(global::ArenaRankingPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<ArenaModel>();
            mList = UnityHelper.Get<UIListContent>(mView.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("ArenaRankingItemRender", "Arena");
            UnityHelper.GetLabel(mView.transform, "LblTitle").text = XmlModel.GetLanguage("arena_top");
            // My rank is read from the model before the ranking request, so it shows the value
            // stored when the arena was last opened.
            UnityHelper.GetLabel(mView.transform, "LblMyRanking").text = string.Format(XmlModel.GetLanguage("arena_my_rank"), mModel.mMyRanking);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnClose").onClick, OnClose);
            mModel.AddObserver("Open_reward_view", OnRanking);
            mModel.OpenPlayerRanking();
        }

        private void OnRanking(object data)
        {
            EnterAthleticsValue value = data as EnterAthleticsValue;
            ListCollection list = new ListCollection();
            // A null array leaves the list empty.
            if (value.defianter != null)
            {
                foreach (DefianterValue defianter in value.defianter)
                {
                    list.Add(defianter);
                }
            }
            mList.DataProvider = list;
        }

        private void OnClose()
        {
            AudioManager.PlayCloseSound();
            // The observer is removed here and not on destroy, so this close button is the path
            // that stops the popup from observing the event.
            mModel.RemoveObserver("Open_reward_view", OnRanking);
            PopupManager.RemovePopup(mView.gameObject);
        }
    }
}
