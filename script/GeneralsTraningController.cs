/*
 * Shows the training slots and passes each slot action to GeneralsModel or GlobalModel. Start
 * subscribes and draws once. UpdateSlots runs again on GlobalModel's "traning_view" and rebuilds
 * the list from AllTraingData. Each of the four GeneralsModel replies calls TraningRequest, which
 * asks GlobalModel for the training data again. OnDestroy removes the same five observers and
 * relies on Start having set both models.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Generals tab 1: the training slots (UIGeneralsTraningItemRenderer). A slot picks a hero and a type
    /// itself (GeneralsTraningHeroPopup, ChooseHeroUp); this view raises a slot's star, clears its cooldown,
    /// opens a bought slot, and reloads the slots (2,6) after each reply.
    /// </summary>
    public class GeneralsTraningController
    {
        /// <summary>
        /// The list is padded up to this many entries with locked placeholders. If the server sends
        /// more, all of them are shown and no padding is added.
        /// </summary>
        private const int SLOTS = 4;
        /// <summary>
        /// One flat opening price is shown on every known slot.
        /// </summary>
        private const int OPEN_COST = 100;
        private global::GeneralsTraningController view;
        private GeneralsModel mModel;
        private GlobalModel mGlobalModel;
        private UIListContent mList;
        private ListCollection mSlots = new ListCollection();

        public GeneralsTraningController(global::GeneralsTraningController view)
        {
            this.view = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<GeneralsModel>();
            mGlobalModel = ModelManager.GetModel<GlobalModel>();
            mList = UnityHelper.Get<UIListContent>(view.transform, "ScrollView/ListContent");
            mList.ItemRenderer = AssetManager.LoadAtModule("GeneralsTraningItemRenderer", "Generals");
            mList.eventHandler = OnSlotEvent;
            UnityHelper.GetLabel(view.transform, "LblTip").text = XmlModel.GetLanguage("generalsHeroPopu_traning");
            mGlobalModel.AddObserver("traning_view", UpdateSlots);
            mModel.AddObserver("TranningSucusee", OnTraningReply);
            mModel.AddObserver("ShengXingSuc", OnTraningReply);
            mModel.AddObserver("DeleteColdTime", OnTraningReply);
            mModel.AddObserver("ActivitePos", OnTraningReply);
            UpdateSlots();

            // During the guide, this tells the guide model that the training tab was opened.
            if (GlobalModel.GetUser().isGuide)
            {
                ModelManager.GetModel<GuideModel>().NotifyAnObserver("OpenTraning");
            }
        }

        public void OnDestroy()
        {
            mGlobalModel.RemoveObserver("traning_view", UpdateSlots);
            mModel.RemoveObserver("TranningSucusee", OnTraningReply);
            mModel.RemoveObserver("ShengXingSuc", OnTraningReply);
            mModel.RemoveObserver("DeleteColdTime", OnTraningReply);
            mModel.RemoveObserver("ActivitePos", OnTraningReply);
        }

        /// <summary>Known slots as GeneralsTrainingData (status 1 open, else for sale), the rest locked (their number).</summary>
        private void UpdateSlots(object data = null)
        {
            mSlots.Clear();
            // mHasTraningPos is rebuilt on each refresh and holds the heroes that are training
            // right now.
            mModel.mHasTraningPos.Clear();
            TraningValue[] all = mGlobalModel.AllTraingData ?? new TraningValue[0];
            for (int i = 0; i < all.Length; i++)
            {
                GeneralsTrainingData slot = new GeneralsTrainingData();
                slot.value = all[i];
                slot.cost = OPEN_COST;
                // Reflects the player's gold at refresh time. It changes only when UpdateSlots
                // runs again.
                slot.isEnable = GlobalModel.GetUser().gold >= OPEN_COST;
                mSlots.Add(slot);
                // A hero counts as training only in an open slot whose end time is still ahead.
                // For example, ctime 1000 and serverTime 940 leave 60, so the hero is counted.
                if (all[i].status == 1 && all[i].hero_id > 0 && all[i].ctime - TimeHelper.serverTime > 0)
                {
                    mModel.mHasTraningPos.Add(all[i].hero_id);
                }
            }
            // Placeholders are plain 1-based slot numbers. With two known slots this adds 3 and 4.
            for (int i = all.Length; i < SLOTS; i++)
            {
                mSlots.Add(i + 1);
            }
            mList.DataProvider = mSlots;
        }

        private void OnSlotEvent(string type, object data)
        {
            switch (type)
            {
                // "clickUp" carries an int for TraningStarUp. The cooldown and open actions carry
                // GeneralsTrainingData and send only its pos_id.
                case "clickUp":
                    mModel.TraningStarUp((int)data);
                    break;
                case "deleteChooseView":
                    mModel.RequestDeleteTime((data as GeneralsTrainingData).value.pos_id);
                    break;
                case "ActivitePosHandle":
                    mModel.ActiviteTrainingPos((data as GeneralsTrainingData).value.pos_id);
                    break;
                case "ColdTimeIsOut":
                    // When a cooldown ends, the data is simply fetched again.
                    mGlobalModel.TraningRequest();
                    break;
            }
        }

        private void OnTraningReply(object data)
        {
            // Only a GeneralsTalentValue payload shows the training notice. Every reply triggers a
            // refetch.
            if (data is GeneralsTalentValue)
            {
                LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_traningOn"));
            }
            mGlobalModel.TraningRequest();
        }
    }
}
