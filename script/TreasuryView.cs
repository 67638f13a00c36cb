/*
 * Draws a treasure-hunt map as a grid of cell objects placed from their "x_y" coordinates, with a
 * hunter marker on the current cell and a header showing rounds, troops and discovery. Clicking a
 * cell next to the hunter sends a move. The model's Move event spends a round, and a troop when
 * there was a fight, moves the hunter and uncovers the neighbouring cells; Update redraws the
 * whole map. canMove blocks new moves until the answer arrives, and loot from a fight waits in
 * mFightReward until BattleModel reports that the battle closed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// A treasure map (TreasuryView over the hidden city): one UITreasuryCell per map cell, the hunter on
    /// cur_coor; a cell next to the hunter is moved to (RequsetTreasuryMove "x_y"): its monster is fought
    /// (battle report), its reward claimed, the cells around it uncovered. Orders can be refilled
    /// (RequsetAddArmy), the map passed at once for gems (RequsetFastPass) or left (RequsetTreasuryExit).
    /// </summary>
    public class TreasuryView
    {
        /// <summary>
        /// Grid spacing: x steps right by 130 and y steps down by 110.
        /// </summary>
        private const int CELL_W = 130;
        private const int CELL_H = 110;

        private global::TreasuryView view;
        private TreasuryModel mModel;
        private TreasuryMapValue mMap;
        private XmlTreasury mXml;
        private Transform mCells;
        private GameObject mCellPrefab;
        private GameObject mHunter;
        /// <summary>
        /// Cell views keyed by their "x_y" coordinate and rebuilt on every full redraw; OnMove
        /// finds the neighbours here.
        /// </summary>
        private Dictionary<string, UITreasuryCell> mCellViews = new Dictionary<string, UITreasuryCell>();
        /// <summary>
        /// Target of the move in flight, used when the answer carries no cur_coor.
        /// </summary>
        private string mMoveTo;
        /// <summary>
        /// Loot of the last fight, held until the battle closes.
        /// </summary>
        private CommonRewardValue[] mFightReward;
        private BattleModel mBattleModel;

        public TreasuryView(global::TreasuryView view)
        {
            this.view = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<TreasuryModel>();
            // isOpen stays true until OnDestroy, and moves are allowed from the first draw.
            mModel.isOpen = true;
            mModel.canMove = true;
            InitView();
            InitEvent();
            OnUpdate(null);
            CloudAlert.Hide();
        }

        private void InitView()
        {
            mCells = UnityHelper.GetObject(view.transform, "Map/Cells").transform;
            mHunter = UnityHelper.GetObject(view.transform, "Map/Hunter");
            mCellPrefab = AssetManager.LoadAtModule("TreasuryCell", "Treasury");
            UnityHelper.GetLabel(view.transform, "btnBack/Label").text = XmlModel.GetLanguage("treasury_back");
            UnityHelper.GetLabel(view.transform, "btnExit/Label").text = XmlModel.GetLanguage("treasury_exit");
            UnityHelper.GetLabel(view.transform, "btnFastPass/Label").text = XmlModel.GetLanguage("treasury_fastpass");
            UnityHelper.GetLabel(view.transform, "btnAddArmy/Label").text = XmlModel.GetLanguage("treasury_addarmy");
        }

        private void InitEvent()
        {
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnBack").onClick, Close);
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnExit").onClick, OnClickExit);
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnFastPass").onClick, OnClickFastPass);
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnAddArmy").onClick, OnClickAddArmy);
            mModel.AddObserver("Update", OnUpdate);
            mModel.AddObserver("Move", OnMove);
            mModel.AddObserver("FastPass", OnFastPass);
            mModel.AddObserver("Exit", OnExit);
            mBattleModel = ModelManager.GetModel<BattleModel>();
            mBattleModel.AddObserver("Close", OnBattleClose);
        }

        public void OnDestroy()
        {
            mModel.isOpen = false;
            mModel.RemoveObserver("Update", OnUpdate);
            mModel.RemoveObserver("Move", OnMove);
            mModel.RemoveObserver("FastPass", OnFastPass);
            mModel.RemoveObserver("Exit", OnExit);
            mBattleModel.RemoveObserver("Close", OnBattleClose);
        }

        /// <summary>
        /// Draws the whole map from the model's map data.
        /// </summary>
        private void OnUpdate(object data)
        {
            mMap = mModel.mapData;
            mXml = null;
            // Finds the table row whose map_id equals the map's treasury_id. With several matches
            // the last one is kept; with none the name is blank and fast pass costs 0.
            foreach (XmlTreasury xml in XmlModel.GetAll<XmlTreasury>()) if (xml.map_id == mMap.treasury_id) mXml = xml;
            UnityHelper.GetLabel(view.transform, "Top/lbName").text = mXml != null ? mXml.name : string.Empty;
            // Children are destroyed back to front and the dictionary is cleared, so each redraw
            // starts empty.
            for (int i = mCells.childCount - 1; i >= 0; i--) GameObject.Destroy(mCells.GetChild(i).gameObject);
            mCellViews.Clear();
            if (mMap.mapdata != null)
            {
                foreach (TreasuryMapDataValue cell in mMap.mapdata)
                {
                    GameObject go = GameObject.Instantiate(mCellPrefab) as GameObject;
                    go.name = "cell_" + cell.coor;
                    go.transform.parent = mCells;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Position(cell.coor);
                    UITreasuryCell render = go.GetComponent<UITreasuryCell>();
                    render.data = cell;
                    // Here an element is attached only when cop is 1 and eid is set; OnMove
                    // attaches it to uncovered neighbours whose cop is not 1.
                    if (cell.cop == 1 && cell.eid != 0) render.xml = XmlModel.Get<XmlTreasuryElement>(cell.eid);
                    mCellViews[cell.coor] = render;
                    // Copied into a local so each click handler keeps its own coordinate.
                    string coor = cell.coor;
                    UIEventListener.Get(go).onClick = obj => OnClickCell(coor);
                }
            }
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            UnityHelper.GetLabel(view.transform, "Top/lbRound").text = string.Format(XmlModel.GetLanguage("treasury_round"), mMap.round);
            UnityHelper.GetLabel(view.transform, "Top/lbArmy").text = string.Format(XmlModel.GetLanguage("treasury_army"), mMap.army_num, mMap.army_num_max);
            UnityHelper.GetLabel(view.transform, "Top/lbDiscovery").text = string.Format(XmlModel.GetLanguage("treasury_discovery"), mMap.discovery);
            mHunter.transform.localPosition = Position(mMap.cur_coor);
            UnityHelper.GetLabel(mHunter, "Label").text = mMap.cur_coor;
        }

        private static Vector3 Position(string coor)
        {
            string[] xy = coor.Split('_');
            // For example "2_3" lands at (260, -330).
            return new Vector3(int.Parse(xy[0]) * CELL_W, -int.Parse(xy[1]) * CELL_H);
        }

        private static int[] Coor(string coor)
        {
            string[] xy = coor.Split('_');
            return new int[] { int.Parse(xy[0]), int.Parse(xy[1]) };
        }

        /// <summary>
        /// Only a cell next to the hunter can be moved to, while rounds and orders last.
        /// </summary>
        private void OnClickCell(string coor)
        {
            // Ignored while a move is pending or when the hunter's own cell is clicked.
            if (!mModel.canMove || coor == mMap.cur_coor) return;
            int[] from = Coor(mMap.cur_coor);
            int[] to = Coor(coor);
            // The Manhattan distance must be 1, so only the four orthogonal neighbours qualify:
            // from "2_3", "3_3" passes and "3_4" at distance 2 is refused.
            if (Mathf.Abs(from[0] - to[0]) + Mathf.Abs(from[1] - to[1]) != 1)
            {
                LabelAlert.Show(XmlModel.GetLanguage("treasury_far"));
            }
            else if (mMap.round <= 0)
            {
                LabelAlert.Show(XmlModel.GetLanguage("treasury_noround"));
            }
            else if (mMap.army_num <= 0)
            {
                // With no troops left, the click opens the refill prompt instead of moving.
                OnClickAddArmy();
            }
            else
            {
                // Moves stay blocked until OnMove allows them again.
                mModel.canMove = false;
                mMoveTo = coor;
                mModel.RequsetTreasuryMove(to[0], to[1]);
            }
        }

        /// <summary>
        /// The move's outcome: a fight is replayed; a won fight or a plain move takes the hunter there,
        /// claims what lay on the cell and uncovers the cells around it.
        /// </summary>
        private void OnMove(object data)
        {
            TreasuryMoveValue value = data as TreasuryMoveValue;
            // Every answer, whether fought or not and won or lost, allows moves again and spends a
            // round.
            mModel.canMove = true;
            mMap.round--;
            bool fought = !string.IsNullOrEmpty(value.battle_key);
            if (fought)
            {
                // A fight costs one troop, and the count never drops below 0.
                mMap.army_num = Mathf.Max(0, mMap.army_num - 1);
                global::BattleController.ShowReport(value.battle_key, false);
            }
            if (!fought || value.win == 1)
            {
                // The server's cur_coor is used first; without it the clicked target is used.
                mMap.cur_coor = string.IsNullOrEmpty(value.cur_coor) ? mMoveTo : value.cur_coor;
                UITreasuryCell cell;
                // The reached cell's item is cleared as claimed.
                if (mCellViews.TryGetValue(mMap.cur_coor, out cell)) cell.ClearItem();
                int[] at = Coor(mMap.cur_coor);
                // The four orthogonal neighbours, so from "2_3" these are "3_3", "1_3", "2_4" and
                // "2_2"; coordinates off the map are not in the dictionary and are skipped.
                foreach (string near in new[] { (at[0] + 1) + "_" + at[1], (at[0] - 1) + "_" + at[1], at[0] + "_" + (at[1] + 1), at[0] + "_" + (at[1] - 1) })
                {
                    // Cells with cop 1 are skipped; the others are uncovered and given their
                    // element when eid is set.
                    if (mCellViews.TryGetValue(near, out cell) && cell.data.cop != 1)
                    {
                        cell.ClearFog();
                        if (cell.data.eid != 0) cell.xml = XmlModel.Get<XmlTreasuryElement>(cell.data.eid);
                    }
                }
            }
            UpdateInfo();
            if (value.get_reward != null && value.get_reward.Length > 0)
            {
                // After a fight the loot is held for OnBattleClose; after a plain move it is shown
                // at once.
                if (fought) mFightReward = value.get_reward;
                else RewardPopup.Show(value.get_reward, XmlModel.GetLanguage("treasury_claim"));
            }
            if (value.pass > 0) LabelAlert.Show(string.Format(XmlModel.GetLanguage("treasury_pass"), value.pass));
        }

        /// <summary>
        /// The loot of a won fight is shown once its battle is closed.
        /// </summary>
        private void OnBattleClose(object data)
        {
            // A battle close with no pending loot does nothing.
            if (mFightReward == null) return;
            RewardPopup.Show(mFightReward, XmlModel.GetLanguage("treasury_claim"));
            // Cleared so the same loot is not shown again on a later close.
            mFightReward = null;
        }

        private void OnClickAddArmy()
        {
            // No prompt is shown when troops are already at the maximum.
            if (mMap.army_num >= mMap.army_num_max)
            {
                LabelAlert.Show(XmlModel.GetLanguage("treasury_armyfull"));
                return;
            }
            Alert.Show(XmlModel.GetLanguage("treasury_addarmyask"), XmlModel.GetLanguage("com_tips"), Alert.YES | Alert.NO, null,
                delegate (uint result) { if (result == Alert.YES) mModel.RequsetAddArmy(); });
        }

        private void OnClickFastPass()
        {
            // The price is the matched table row's power, or 0 if no row matched.
            int cost = mXml != null ? mXml.power : 0;
            if (GlobalModel.GetUser().gold < cost)
            {
                LabelAlert.Show(XmlModel.GetLanguage("treasury_nogold"));
                return;
            }
            Alert.Show(string.Format(XmlModel.GetLanguage("treasury_fastpassask"), cost), XmlModel.GetLanguage("com_tips"), Alert.YES | Alert.NO, null,
                delegate (uint result) { if (result == Alert.YES) mModel.RequsetFastPass(); });
        }

        /// <summary>
        /// A passed map gives its rewards; taking them ends the hunt.
        /// </summary>
        private void OnFastPass(object data)
        {
            RewardPopup.Show(data as CommonRewardValue[], XmlModel.GetLanguage("treasury_passed"), false, mModel.RequsetTreasuryExit);
        }

        private void OnClickExit()
        {
            Alert.Show(XmlModel.GetLanguage("treasury_exitask"), XmlModel.GetLanguage("com_tips"), Alert.YES | Alert.NO, null,
                delegate (uint result) { if (result == Alert.YES) mModel.RequsetTreasuryExit(); });
        }

        private void OnExit(object data)
        {
            // The model's exit answer closes the view the same way as the Back button.
            Close();
        }

        /// <summary>
        /// Back to the town; a hunt not left with Exit can be continued from the treasure maps.
        /// </summary>
        private void Close()
        {
            // The city object is reactivated only if it exists.
            if (ModuleManager.City != null) ModuleManager.City.SetActive(true);
            PopupManager.RemovePopup(view.gameObject);
        }
    }
}
