/*
 * Draws the boss state from the view's BossValue and turns button presses into model requests.
 * Each request is guarded by local checks on that state and on the user's silver or gold. Five
 * model notifications are registered in Start and removed in OnDestroy with the same handlers.
 * openBoss replaces the data and redraws, buyBossLive asks for a fresh boss state, and the rank,
 * hurt and end pushes open a popup, update a label or show an alert. Attacking starts a family
 * battle through BattleModel rather than through the family model.
 */
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The family boss (BossValue): its hp bar, the family's damage bonus, the player's own hits, the last killer.
    /// The leader calls it while it is not out (Open_flag 0); members inspire (silver Inspir_proc, Inspire_time
    /// left) and attack it while it is out (Open_flag 1) and no cool-down runs (Cold_time, cleared for gold
    /// Clean_proc). The hurt pushes show who hit it, the end push the killer and the player's rank; the ranking
    /// (FamilyBossRankPopup) and the rewards (FamilyBossAwardPopup) open from here.
    /// </summary>
    public class FamilyBossPopup
    {
        private global::FamilyBossPopup mView;
        private FamilyModel mModel;

        public FamilyBossPopup(global::FamilyBossPopup view)
        {
            mView = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<FamilyModel>();
            UnityHelper.GetLabel(mView.transform, "Title").text = XmlModel.GetLanguage("family_bossTitle");
            // Each button's label key is family_boss plus the button's object name; for example,
            // BtnCall reads family_bossBtnCall.
            foreach (string name in new[] { "BtnCall", "BtnInspire", "BtnAttack", "BtnClear", "BtnRank", "BtnAward" })
            {
                UnityHelper.GetLabel(mView.transform, name + "/Label").text = XmlModel.GetLanguage("family_boss" + name);
            }
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnCall").onClick, OnClickCall);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnInspire").onClick, OnClickInspire);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnAttack").onClick, OnClickAttack);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnClear").onClick, OnClickClear);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnRank").onClick, OnClickRank);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "BtnAward").onClick, OnClickAward);
            EventDelegate.Add(UnityHelper.GetButton(mView.transform, "Btn_close").onClick, Close);
            mModel.AddObserver("openBoss", OnBoss);
            mModel.AddObserver("buyBossLive", OnBuyLive);
            mModel.AddObserver("openBossRank", OnRank);
            mModel.AddObserver("showBossHurt", OnHurt);
            mModel.AddObserver("showBossEnd", OnEnd);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("openBoss", OnBoss);
            mModel.RemoveObserver("buyBossLive", OnBuyLive);
            mModel.RemoveObserver("openBossRank", OnRank);
            mModel.RemoveObserver("showBossHurt", OnHurt);
            mModel.RemoveObserver("showBossEnd", OnEnd);
            if (global::FamilyBossPopup.mInstance == mView) global::FamilyBossPopup.mInstance = null;
        }

        public void CommitData()
        {
            BossValue boss = mView.mData;
            // A null state leaves every label unchanged.
            if (boss == null) return;
            UnityHelper.GetLabel(mView.transform, "LblName").text = string.Format(XmlModel.GetLanguage("family_bossName"), boss.Level);
            // Open_flag 0 and 1 select state keys ending in 1 and 2.
            UnityHelper.GetLabel(mView.transform, "LblState").text = XmlModel.GetLanguage("family_bossState" + (boss.Open_flag + 1));
            // The fill is current hp over maximum hp; for example, 2500 of 10000 gives 0.25. A
            // maximum of 0 shows an empty bar instead of dividing by zero.
            UnityHelper.Get<UISlider>(mView.transform, "HpBar").value = boss.Max_boss_hp > 0 ? (float)boss.Boss_hp / boss.Max_boss_hp : 0f;
            UnityHelper.GetLabel(mView.transform, "HpBar/Label").text = string.Format("{0}/{1}", boss.Boss_hp, boss.Max_boss_hp);
            UnityHelper.GetLabel(mView.transform, "LblAdd").text = string.Format(XmlModel.GetLanguage("family_bossAdd"), boss.Ht_add, boss.Inspire_time, boss.Inspir_proc);
            int total = 0;
            // Self_hurt holds one entry per hit. The entry count is the number of hits and their
            // sum is the total damage; for example, {300, 500} shows 2 hits and 800.
            foreach (int hurt in boss.Self_hurt ?? new int[0]) total += hurt;
            UnityHelper.GetLabel(mView.transform, "LblSelf").text = string.Format(XmlModel.GetLanguage("family_bossSelf"), (boss.Self_hurt ?? new int[0]).Length, total);
            // The cool-down line is blank once Cold_time reaches 0.
            UnityHelper.GetLabel(mView.transform, "LblCold").text = boss.Cold_time > 0 ? string.Format(XmlModel.GetLanguage("family_bossCold"), boss.Cold_time) : string.Empty;
            UnityHelper.GetLabel(mView.transform, "LblLast").text = boss.Last_win_name == null || string.IsNullOrEmpty(boss.Last_win_name.Kname) ? string.Empty
                : string.Format(XmlModel.GetLanguage("family_bossLast"), boss.Last_win_name.Kname, boss.Last_win_name.Level);
            // Only a user with family_place 1 sees the call button, and only while the boss is not
            // out.
            UnityHelper.GetObject(mView.transform, "BtnCall").SetActive(boss.Open_flag == 0 && GlobalModel.GetUser().family_place == 1);
            // Clearing is offered only during a cool-down while the boss is out.
            UnityHelper.GetObject(mView.transform, "BtnClear").SetActive(boss.Open_flag == 1 && boss.Cold_time > 0);
        }

        private void OnBoss(object data)
        {
            mView.mData = data as BossValue;
            CommitData();
        }

        private void OnClickCall()
        {
            AudioManager.PlayButtonSound();
            // The visibility set in CommitData is the only guard before this request.
            mModel.RequestCallBoss();
        }

        private void OnClickInspire()
        {
            AudioManager.PlayButtonSound();
            BossValue boss = mView.mData;
            // The checks run in order: boss not out, no inspires left, then silver below the
            // Inspir_proc cost. The first one that holds is shown.
            string tip = boss.Open_flag != 1 ? "family_bossNotOut" : boss.Inspire_time <= 0 ? "family_bossNoInspire"
                : GlobalModel.GetUser().silver < boss.Inspir_proc ? "family_bossLessSilver" : null;
            if (tip != null)
            {
                LabelAlert.Show(XmlModel.GetLanguage(tip));
                return;
            }
            // Asks for a single inspire.
            mModel.RequestInspire(1);
        }

        private void OnClickAttack()
        {
            AudioManager.PlayButtonSound();
            BossValue boss = mView.mData;
            // The cool-down alert shows the remaining Cold_time with the same key as the label.
            if (boss.Open_flag != 1)
                LabelAlert.Show(XmlModel.GetLanguage("family_bossNotOut"));
            else if (boss.Cold_time > 0)
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("family_bossCold"), boss.Cold_time));
            else
                ModelManager.GetModel<BattleModel>().RequestBattleFight(BattleType.BATTLE_FAMILY, null, null, null, true);
        }

        private void OnClickClear()
        {
            AudioManager.PlayButtonSound();
            int cost = mView.mData.Clean_proc;
            // Gold is checked against the current Clean_proc before any confirm. For example, a
            // cost of 20 with 15 gold shows the low-gold message and no dialog.
            if (GlobalModel.GetUser().gold < cost)
            {
                LabelAlert.Show(XmlModel.GetLanguage("family_bossLessGold"));
                return;
            }
            Alert.Show(string.Format(XmlModel.GetLanguage("family_bossClearCost"), cost), XmlModel.GetLanguage("family_hint"), 3u, null, delegate (uint detail)
            {
                // Only a YES answer sends the request; the reply comes back as buyBossLive.
                if (detail == Alert.YES) mModel.RequestDecreLive();
            });
        }

        private void OnBuyLive(object data)
        {
            // The clear reply's payload is not read here. The boss state is fetched again, and its
            // openBoss reply redraws.
            mModel.RequestOpenBoss();
        }

        private void OnClickRank()
        {
            AudioManager.PlayButtonSound();
            // The ranking popup opens later, when the openBossRank reply reaches OnRank.
            mModel.RequestGetTopList();
        }

        private void OnClickAward()
        {
            AudioManager.PlayButtonSound();
            global::FamilyBossAwardPopup.Show();
        }

        private void OnRank(object data)
        {
            global::FamilyBossRankPopup.Show(data as FamilyBossTopListValue);
        }

        private void OnHurt(object data)
        {
            BossBloodValue blood = data as BossBloodValue;
            // Shows only the most recent hit and overwrites the previous text.
            UnityHelper.GetLabel(mView.transform, "LblHurt").text = string.Format(XmlModel.GetLanguage("family_bossHurt"), blood.NickName, blood.Kill_hp);
        }

        private void OnEnd(object data)
        {
            BossEndRewardValue end = data as BossEndRewardValue;
            // The end alert shows the killer's name, the player's order and the player's damage.
            Alert.Show(string.Format(XmlModel.GetLanguage("family_bossEnd"), end.Kill_name, end.Order_num, end.Hurt_hp), XmlModel.GetLanguage("family_hint"));
        }

        public void Close()
        {
            AudioManager.PlayCloseSound();
            global::FamilyBossPopup.mInstance = null;
            PopupManager.RemovePopup(mView.gameObject, true);
        }
    }
}
