/*
 * Shows three rankings, with a list of options on the left and the chosen ranking on the right.
 * InitView loads the view prefab under the window, builds options of types 1 to 3, registers the
 * three reply observers and selects the first option, which requests the family ranking. Each
 * option click moves the highlight and asks the model for that ranking. Its reply writes the
 * player's own rank onto the matching option and replaces the right-hand list along with its
 * renderer. mModel is assigned only in InitView, which OnDestroy relies on when removing the
 * observers.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// Rankings: the options (family, prosperity, power) on the left, the chosen list on the right;
    /// the prosperity and power rows open the player's card (ArenaPlayerInfoPopup).
    /// </summary>
    public class RankingController
    {
        private global::RankingController mView;
        private RankingModel mModel;
        private UIListContent mOptions;
        private UIListContent mList;
        private OptionItemValue mSelect;

        public RankingController(global::RankingController view)
        {
            mView = view;
        }

        public void InitView()
        {
            mModel = ModelManager.GetModel<RankingModel>();
            // The prefab is placed under the window with unit scale and zero position, so it sits
            // at the window's origin.
            GameObject content = Object.Instantiate(AssetManager.LoadAtModule("RankingView", "Ranking")) as GameObject;
            content.name = "RankingView";
            content.transform.parent = mView.transform;
            content.transform.localScale = Vector3.one;
            content.transform.localPosition = Vector3.zero;
            mList = UnityHelper.Get<UIListContent>(content, "ScrollView/ListContent");
            mOptions = UnityHelper.Get<UIListContent>(content, "Options/ListContent");
            mOptions.ItemRenderer = AssetManager.LoadAtModule("RankingOptionItemRender", "Ranking");
            mOptions.eventHandler = OnSelectOption;
            ListCollection options = new ListCollection();
            // Types 1, 2 and 3 are family, prosperity and power, as in the switch below and in the
            // SetMyRank calls.
            for (int type = 1; type <= 3; type++)
            {
                options.Add(new OptionItemValue { type = type });
            }
            mOptions.DataProvider = options;
            // Observers are registered before the first selection so its reply is handled.
            InitEvent();
            OnSelectOption("Select", options[0]);
        }

        private void InitEvent()
        {
            mModel.AddObserver("Open_family_ranking", OnFamilyRanking);
            mModel.AddObserver("Open_prosperity_ranking", OnProsperityRanking);
            mModel.AddObserver("Open_user_power", OnPowerRanking);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("Open_family_ranking", OnFamilyRanking);
            mModel.RemoveObserver("Open_prosperity_ranking", OnProsperityRanking);
            mModel.RemoveObserver("Open_user_power", OnPowerRanking);
        }

        private void OnSelectOption(string type, object data)
        {
            // Choosing the highlighted option again skips the unhighlight and just requests the
            // list again.
            if (mSelect != null && mSelect != data)
            {
                mSelect.isLight = false;
                mOptions.DataProvider.UpdateItem(mSelect);
            }
            mSelect = data as OptionItemValue;
            mSelect.isLight = true;
            mOptions.DataProvider.UpdateItem(mSelect);
            switch (mSelect.type)
            {
                case 1:
                    mModel.RangingFamily();
                    break;
                case 2:
                    mModel.RankingProsperity();
                    break;
                // Any type other than 1 or 2 requests the power ranking.
                default:
                    mModel.RankingUserPower();
                    break;
            }
        }

        private void SetMyRank(int type, int rank)
        {
            // Every option of the given type gets the player's rank and is redrawn.
            foreach (OptionItemValue option in mOptions.DataProvider)
            {
                if (option.type == type)
                {
                    option.ranking = rank;
                    mOptions.DataProvider.UpdateItem(option);
                }
            }
        }

        private void ShowList(string renderer, System.Collections.IEnumerable items)
        {
            // Each reply gets a new collection; null items give an empty list.
            ListCollection list = new ListCollection();
            if (items != null)
            {
                foreach (object item in items)
                {
                    list.Add(item);
                }
            }
            // Each ranking has its own row renderer, so the renderer is swapped along with the
            // data.
            mList.ItemRenderer = AssetManager.LoadAtModule(renderer, "Ranking");
            mList.DataProvider = list;
        }

        private void OnFamilyRanking(object data)
        {
            RankFamilyInfoValue value = data as RankFamilyInfoValue;
            SetMyRank(1, value.myRank);
            if (value.list_vo != null)
            {
                for (int i = 0; i < value.list_vo.Length; i++)
                {
                    // Positions are 1-based in the server's order, so the first entry is rank 1.
                    value.list_vo[i].mRanking = i + 1;
                }
            }
            ShowList("RankingFamilyItemRender", value.list_vo);
        }

        private void OnProsperityRanking(object data)
        {
            RankProsperityInfoValue value = data as RankProsperityInfoValue;
            SetMyRank(2, value.myRank);
            if (value.list_vo != null)
            {
                for (int i = 0; i < value.list_vo.Length; i++)
                {
                    value.list_vo[i].mRanking = i + 1;
                }
            }
            ShowList("ProsperityItemRender", value.list_vo);
        }

        private void OnPowerRanking(object data)
        {
            RankUserPowerListValue value = data as RankUserPowerListValue;
            SetMyRank(3, value.myRank);
            // Unlike the other two rankings, this list gets no mRanking numbering here.
            ShowList("RankingUserPowerItemRender", value.list_vo);
        }
    }
}
