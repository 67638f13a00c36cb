using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The world boss (Daily "WorldBoss"): its hp, time left, damage bonus, own damage and cooldown, the hits
    /// pushed by the server (100,108), the cooldown pushed after an attack (100,109), the end (100,110 →
    /// WorldBossEndPopup). Attack fights the boss ("worldboss" battle); inspire raises the damage bonus
    /// (silver or gems); revive ends the cooldown for gems; ranking and rules open their popups.
    /// </summary>
    public class WorldBossController
    {
        /// <summary>
        /// This gem price is checked only for the gem inspire (type 2); the silver inspire is left
        /// to the server.
        /// </summary>
        private const int GOLD_INSPIRE = 20;

        private global::WorldBossController view;
        private WorldBossModel mModel;
        private WorldBossValue mBoss;
        private string mHurts = string.Empty;

        public WorldBossController(global::WorldBossController view)
        {
            this.view = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<WorldBossModel>();
            InitView();
            InitEvent();
            // Observers are added in InitEvent first, so the open reply always finds OnOpen
            // registered.
            mModel.RequestOpenWorldBoss();
        }

        private void InitView()
        {
            foreach (string name in new[] { "btnAttack", "btnInspire", "btnInspireGold", "btnRevive", "btnRank", "btnRule", "btnClose" })
            {
                UnityHelper.GetLabel(view.transform, name + "/Label").text = XmlModel.GetLanguage("worldboss_" + name);
            }
        }

        private void InitEvent()
        {
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnAttack").onClick, OnClickAttack);
            // Type 1 inspires with silver and type 2 with gems.
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnInspire").onClick, delegate { Inspire(1); });
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnInspireGold").onClick, delegate { Inspire(2); });
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnRevive").onClick, OnClickRevive);
            // The popup opens only on the server's reply, through openWorldBossRank and OnRank.
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnRank").onClick, mModel.RequestGetTopList);
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnRule").onClick, delegate { global::WorldBossRulePopup.Show(1); });
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "btnClose").onClick, ModuleManager.Hide);
            mModel.AddObserver("openWorldBoss", OnOpen);
            mModel.AddObserver("showWorldBossHurt", OnHurt);
            mModel.AddObserver("resetWorldBossTime", OnColdTime);
            mModel.AddObserver("showWorldBossEnd", OnEnd);
            mModel.AddObserver("openWorldBossRank", OnRank);
            mModel.AddObserver("buyWorldBossLive", OnRevive);
            UpdateManager.GetInstance().AddTimerHandler(OnTimer, 1, -1);
        }

        public void OnDestroy()
        {
            mModel.RemoveObserver("openWorldBoss", OnOpen);
            mModel.RemoveObserver("showWorldBossHurt", OnHurt);
            mModel.RemoveObserver("resetWorldBossTime", OnColdTime);
            mModel.RemoveObserver("showWorldBossEnd", OnEnd);
            mModel.RemoveObserver("openWorldBossRank", OnRank);
            mModel.RemoveObserver("buyWorldBossLive", OnRevive);
            UpdateManager.GetInstance().RemoveTimerHandler(OnTimer);
        }

        private void OnOpen(object data)
        {
            mBoss = data as WorldBossValue;
            int hurt = 0;
            // This is the player's damage over all entries; a null list counts as 0.
            if (mBoss.Self_hurt != null) foreach (int h in mBoss.Self_hurt) hurt += h;
            Label("lbName").text = mBoss.Name + " Lv" + mBoss.Level;
            // {0} is the damage bonus and {1} the inspires left: 10 allowed minus 3 used gives 7.
            Label("lbInspire").text = string.Format(XmlModel.GetLanguage("worldboss_inspire"), mBoss.Ht_add, mBoss.Inspire_time - mBoss.Inspir_proc);
            Label("lbMyHurt").text = string.Format(XmlModel.GetLanguage("worldboss_myhurt"), hurt);
            // With no last winner the label is left empty.
            Label("lbLastKill").text = mBoss.Last_win_name == null ? string.Empty : string.Format(XmlModel.GetLanguage("worldboss_lastkill"), mBoss.Last_win_name.Kname);
            OnTimer();
        }

        private UILabel Label(string path)
        {
            return UnityHelper.GetLabel(view.transform, path);
        }

        /// <summary>
        /// Counts the time left and the cooldown down, every second.
        /// </summary>
        private void OnTimer()
        {
            // Nothing is drawn before the open reply.
            if (mBoss == null) return;
            // Every call counts down, including the calls from OnOpen, OnHurt, OnColdTime and
            // OnRevive; both counts stop at 0.
            if (mBoss.Left_time > 0) mBoss.Left_time--;
            if (mBoss.Cold_time > 0) mBoss.Cold_time--;
            Label("lbHp").text = mBoss.Boss_hp + "/" + mBoss.Max_boss_hp;
            // With Open_flag 1 the boss is up and the time counts to the end; otherwise it counts
            // to the opening.
            Label("lbState").text = string.Format(XmlModel.GetLanguage(mBoss.Open_flag == 1 ? "worldboss_ends" : "worldboss_opens"), TimeHelper.GetString(mBoss.Left_time));
            Label("lbCold").text = mBoss.Cold_time > 0 ? string.Format(XmlModel.GetLanguage("worldboss_cold"), TimeHelper.GetString(mBoss.Cold_time)) : string.Empty;
        }

        private void OnClickAttack()
        {
            // An attack needs the boss open and no cooldown. The server pushes the new cooldown
            // after the fight.
            if (mBoss == null || mBoss.Open_flag != 1)
                LabelAlert.Show(XmlModel.GetLanguage("worldboss_notopen"));
            else if (mBoss.Cold_time > 0)
                LabelAlert.Show(string.Format(XmlModel.GetLanguage("worldboss_cold"), TimeHelper.GetString(mBoss.Cold_time)));
            else
                ModelManager.GetModel<BattleModel>().RequestBattleFight(BattleType.BATTLE_BOSS, null, null, null, true);
        }

        private void Inspire(int type)
        {
            if (mBoss == null || mBoss.Open_flag != 1)
                LabelAlert.Show(XmlModel.GetLanguage("worldboss_notopen"));
            else if (mBoss.Inspir_proc >= mBoss.Inspire_time)
                LabelAlert.Show(XmlModel.GetLanguage("worldboss_noinspire"));
            else if (type == 2 && GlobalModel.GetUser().gold < GOLD_INSPIRE)
                LabelAlert.Show(XmlModel.GetLanguage("treasury_nogold"));
            else
                mModel.RequestInspireWorldBoss(type);
        }

        private void OnClickRevive()
        {
            // Revive is offered only during a cooldown and asks before spending Cold_consume gems.
            if (mBoss == null || mBoss.Cold_time <= 0)
                LabelAlert.Show(XmlModel.GetLanguage("worldboss_noneedrevive"));
            else if (GlobalModel.GetUser().gold < mBoss.Cold_consume)
                LabelAlert.Show(XmlModel.GetLanguage("treasury_nogold"));
            else
                Alert.Show(string.Format(XmlModel.GetLanguage("worldboss_reviveask"), mBoss.Cold_consume), XmlModel.GetLanguage("com_tips"), Alert.YES | Alert.NO, null,
                    delegate (uint result) { if (result == Alert.YES) mModel.RequestDecreLive(); });
        }

        private void OnRevive(object data)
        {
            // Revive is only requested from OnClickRevive, which runs only when mBoss is set.
            mBoss.Cold_time = 0;
            OnTimer();
        }

        /// <summary>
        /// A hit on the boss: the latest three are listed.
        /// </summary>
        private void OnHurt(object data)
        {
            BossBloodValue blood = data as BossBloodValue;
            string line = string.Format(XmlModel.GetLanguage("worldboss_hurt"), blood.NickName, blood.Kill_hp);
            // Newest first. With mHurts empty the split gives a trailing empty entry, which
            // TrimEnd removes.
            string[] lines = (line + "\n" + mHurts).Split('\n');
            // "a\nb\nc" plus a new hit "d" gives "d\na\nb".
            mHurts = string.Join("\n", lines, 0, Mathf.Min(3, lines.Length)).TrimEnd('\n');
            Label("lbHurt").text = mHurts;
            // A hit that arrives before the open reply updates only the list, not the hp.
            if (mBoss != null) mBoss.Boss_hp = blood.Hp;
            OnTimer();
        }

        private void OnColdTime(object data)
        {
            mBoss.Cold_time = (int)data;
            OnTimer();
        }

        private void OnEnd(object data)
        {
            global::WorldBossEndPopup.Show(data as BossEndRewardValue);
        }

        private void OnRank(object data)
        {
            // mBoss is passed so the popup can sum the player's own damage; it is null before the
            // open reply.
            global::WorldBossRankPopup.Show(data as FamilyBossTopListValue, mBoss);
        }
    }
}
