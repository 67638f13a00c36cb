/*
 * Drives a fight view from BattleModel data. Start finds the labels and field, wires the skip and
 * speed buttons, and then Play spawns one UIBattleTeam per army and, after SOLDIER_DELAY, starts
 * taking courses from the model. Each animated course hands a continuation back to NextCourse, so
 * courses run one at a time until the model returns null or the skip button calls Finish. Teams
 * are looked up by a server_user_tid key. The mFinished flag, shared by NextCourse, its
 * continuation, Finish and OnDestroy, stops the chain once the fight has ended or the view is
 * gone.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SLGLibrary
{
    /// <summary>
    /// The Battle module: lines up both sides (UIBattleTeam per army), plays the server's fight courses
    /// one after another (attack, skill, hits, counters), then "Finish" and the win or lose popup; the
    /// popup closes the battle (BattleModel.CloseBattle) or replays it.
    /// </summary>
    public class BattleController
    {
        /// <summary>
        /// The scene-side component of the same name; its transform is the root for every child
        /// path looked up here.
        /// </summary>
        private global::BattleController view;
        private BattleModel mModel;
        private Transform mField;
        private BattleShaker mShaker;
        private GameObject mTeamPrefab;
        private UILabel mLblRound;
        private UILabel mLblOwnHp;
        private UILabel mLblEnemyHp;
        private UILabel mLblSpeed;
        /// <summary>
        /// Teams of both sides, keyed by Key(serverid, userid, tid); course and kill entries name
        /// their teams with the same three values, so any army that AddTeams did not add resolves
        /// to null.
        /// </summary>
        private Dictionary<string, UIBattleTeam> mTeams = new Dictionary<string, UIBattleTeam>();
        /// <summary>
        /// Totals shown in the top bar: each starts as the sum of hpCur over that side's armies and
        /// only goes down, clamped at 0, through OnChangeHp.
        /// </summary>
        private int mOwnHp;
        private int mEnemyHp;
        /// <summary>
        /// Set by Finish and OnDestroy and cleared by Play; NextCourse and its continuation stop
        /// while it is set, and it lets Finish run only once per play.
        /// </summary>
        private bool mFinished;
        /// <summary>
        /// Records that this controller hid the city, so OnDestroy re-shows it only in that case.
        /// </summary>
        private bool mHidCity;

        public BattleController(global::BattleController view)
        {
            this.view = view;
        }

        public void Start()
        {
            mModel = ModelManager.GetModel<BattleModel>();
            // The model is fetched first because InitView reads names and flags from it, and Play
            // runs after InitView because AddTeams needs mTeamPrefab and mField.
            InitView();
            InitEvent();
            Play();
            CloudAlert.Hide();
        }

        private void InitView()
        {
            mField = UnityHelper.GetObject(view.transform, "Field").transform;
            mShaker = UnityHelper.Get<BattleShaker>(view.transform, "Field");
            mTeamPrefab = AssetManager.LoadAtModule("BattleTeam", "Battle");
            mLblRound = UnityHelper.GetLabel(view.transform, "Top/Lbl_round");
            mLblOwnHp = UnityHelper.GetLabel(view.transform, "Top/Lbl_ownHp");
            mLblEnemyHp = UnityHelper.GetLabel(view.transform, "Top/Lbl_enemyHp");
            mLblSpeed = UnityHelper.GetLabel(view.transform, "Btn_speed/Label");
            UnityHelper.GetLabel(view.transform, "Top/Lbl_own").text = Name(mModel.ownerUser);
            UnityHelper.GetLabel(view.transform, "Top/Lbl_enemy").text = Name(mModel.enemyUser);
            UnityHelper.GetLabel(view.transform, "Btn_skip/Label").text = XmlModel.GetLanguage("battle_skip");
            UnityHelper.GetObject(view.transform, "Btn_skip").SetActive(mModel.canSkip);
            // The city is hidden only when the model does not ask to show it and the city is
            // currently active; a city that was already inactive is left alone and not reactivated
            // later.
            if (!mModel.showCity && ModuleManager.City != null && ModuleManager.City.activeSelf)
            {
                mHidCity = true;
                ModuleManager.City.SetActive(false);
            }
        }

        private void InitEvent()
        {
            // Skip goes straight to Finish, which applies the HP of the remaining courses without
            // animation.
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Btn_skip").onClick, Finish);
            EventDelegate.Add(UnityHelper.GetButton(view.transform, "Btn_speed").onClick, OnClickSpeed);
        }

        public void OnDestroy()
        {
            mFinished = true;
            // Puts the playback speed back to normal when the view goes away, whatever
            // OnClickSpeed last chose.
            mModel.TimeScale = 1;
            if (mHidCity && ModuleManager.City != null) ModuleManager.City.SetActive(true);
        }

        private static string Name(BattleUserInfoValue user)
        {
            // For example, nickName "A" at level 5 gives "A Lv5"; a missing user gives an empty
            // label.
            return user == null ? string.Empty : user.nickName + " Lv" + user.level;
        }

        /// <summary>
        /// (Re)builds both sides from the fight data and starts the courses from the first.
        /// </summary>
        private void Play()
        {
            // Replay calls Play again, so the old team objects are destroyed and the dictionary
            // emptied before the armies are spawned anew.
            foreach (UIBattleTeam team in mTeams.Values) GameObject.Destroy(team.gameObject);
            mTeams.Clear();
            mOwnHp = AddTeams(mModel.ownerArmy, mModel.ownerUser, true);
            mEnemyHp = AddTeams(mModel.enemyArmy, mModel.enemyUser, false);
            ShowHp();
            // Rewinds the model's course cursor so GetNextCourse starts again at the first course,
            // and clears mFinished so the new chain is not stopped at once.
            mModel.ActionIndex = 0;
            mFinished = false;
            // The first course waits SOLDIER_DELAY so the spawned teams appear before fighting
            // starts.
            UpdateManager.GetInstance().DelayCall(NextCourse, global::BattleController.SOLDIER_DELAY);
        }

        private int AddTeams(ArmyInfoValue[] armies, BattleUserInfoValue user, bool isOwn)
        {
            int hp = 0;
            // A null army list adds no teams and counts 0 HP for that side.
            if (armies == null) return hp;
            foreach (ArmyInfoValue army in armies)
            {
                GameObject go = GameObject.Instantiate(mTeamPrefab) as GameObject;
                go.name = (isOwn ? "own" : "enemy") + army.pos;
                go.transform.parent = mField;
                go.transform.localScale = Vector3.one;
                Vector3 pos = global::BattleController.GetVectorByPos(army.pos, isOwn);
                // Each team sits at its formation slot shifted by DIST: to the left for own armies
                // and to the right for enemy ones.
                go.transform.localPosition = pos + new Vector3(isOwn ? -UIBattleTeam.DIST : UIBattleTeam.DIST, 0);
                UIBattleTeam team = go.GetComponent<UIBattleTeam>();
                team.changeHpHandler = OnChangeHp;
                team.getTeamHandler = GetTeam;
                team.eventHandler = data => TeamPopup.Show(data as UIBattleTeam, view.transform);
                team.InitData(army, global::BattleController.GetDepthByPos(army.pos, isOwn) * 3, mShaker, isOwn);
                // A missing user gives empty ids, so the key becomes "__" plus the tid, for
                // example "__7"; a second army with the same user and tid overwrites the entry.
                mTeams[Key(user == null ? "" : user.serverid, user == null ? "" : user.userid, army.tid)] = team;
                // Side HP starts as the sum of the armies' current HP, not their maximum.
                hp += army.hpCur;
            }
            return hp;
        }

        private static string Key(string server, string id, int tid)
        {
            return server + "_" + id + "_" + tid;
        }

        private UIBattleTeam GetTeam(string server, string id, int tid)
        {
            UIBattleTeam team;
            // Unknown keys yield null, and every caller skips those teams.
            return mTeams.TryGetValue(Key(server, id, tid), out team) ? team : null;
        }

        private void OnChangeHp(int num, bool isOwn)
        {
            // Damage larger than the remaining total clamps to 0; for example, 120 taken from a
            // total of 100 shows 0.
            if (isOwn) mOwnHp = Mathf.Max(0, mOwnHp - num);
            else mEnemyHp = Mathf.Max(0, mEnemyHp - num);
            ShowHp();
        }

        private void ShowHp()
        {
            mLblOwnHp.text = mOwnHp.ToString();
            mLblEnemyHp.text = mEnemyHp.ToString();
        }

        private void OnClickSpeed()
        {
            // Toggles between 1 and 2: any scale above 1 goes back to 1, and anything else becomes
            // 2, so the label reads "x1" or "x2".
            mModel.TimeScale = mModel.TimeScale > 1 ? 1 : 2;
            mLblSpeed.text = "x" + mModel.TimeScale;
            // Each spawned team is given the new scale so its animations follow the chosen speed.
            foreach (UIBattleTeam team in mTeams.Values) team.ChangeFramerate(mModel.TimeScale);
        }

        /// <summary>
        /// One course: the acting team uses its skill on every target, or attacks the first target while
        /// the other targets and the counter-hits on the actor show at once; the next course follows.
        /// </summary>
        private void NextCourse()
        {
            // Stops a pending delayed call or continuation after a skip, a destroy or the end of
            // the fight.
            if (mFinished) return;
            FightingCourseValue course = mModel.GetNextCourse();
            // No courses are left, so the fight ends normally through Finish.
            if (course == null)
            {
                Finish();
                return;
            }
            mLblRound.text = string.Format(XmlModel.GetLanguage("battle_round"), course.round, mModel.RoundCount);
            UIBattleTeam oper = GetTeam(course.operServerid, course.operId, course.operTidAct);
            // An actor that is missing or dead gets no animation, so the next course is taken at
            // once by a direct recursive call.
            if (oper == null || oper.isDie)
            {
                NextCourse();
                return;
            }
            // Continuation handed to the animations; it checks mFinished again because skip can
            // fire while an animation is running.
            VoidEventHandler next = () => { if (!mFinished) NextCourse(); };
            // A positive skill id plays the skill with both kill lists, and the attack branch
            // below is not reached.
            if (course.operSkillId > 0)
            {
                oper.ShowLabel(SkillName(course.operSkillId), Color.yellow);
                oper.PlaySkillAttack(course.operSkillId, course.operSkillId, 1, 1, course.targetKillerUpdate, course.operKillerUpdate, next);
                return;
            }
            UIBattleTeam target = null;
            // Only the first target that resolves to a team gets the attack animation and carries
            // next; later targets show their hit info right away.
            for (int i = 0; i < course.targetKillerUpdate.Length; i++)
            {
                FightKillValue kill = course.targetKillerUpdate[i];
                UIBattleTeam team = GetTeam(kill.serverid, kill.userid, kill.tid);
                if (team == null) continue;
                if (target == null)
                {
                    target = team;
                    oper.PlayRemoteAttack(team, kill, next);
                }
                else team.ShowHitInfo(kill);
            }
            // Counter-hits on the actor's side show immediately, not after the attack animation.
            foreach (FightKillValue kill in course.operKillerUpdate)
            {
                UIBattleTeam team = GetTeam(kill.serverid, kill.userid, kill.tid);
                if (team != null) team.ShowHitInfo(kill);
            }
            // When no target team was found, no animation will call next, so the chain continues
            // here instead of stalling.
            if (target == null) next();
        }

        private static string SkillName(int id)
        {
            XmlSkill xml = XmlModel.Get<XmlSkill>(id);
            return xml == null ? string.Empty : xml.name;
        }

        /// <summary>
        /// End of the fight (or skip): the sides show their final state, then the result popup.
        /// </summary>
        private void Finish()
        {
            // Both skip and the natural end reach here; the guard keeps the result popup from
            // opening twice.
            if (mFinished) return;
            mFinished = true;
            // Drains every course the model has not yet handed out and applies only the final HP,
            // so the field matches the result without animation.
            for (FightingCourseValue course = mModel.GetNextCourse(); course != null; course = mModel.GetNextCourse())
            {
                foreach (FightKillValue kill in course.targetKillerUpdate) SetHp(kill);
                foreach (FightKillValue kill in course.operKillerUpdate) SetHp(kill);
            }
            // Observers of the model get the result before the popup opens.
            mModel.NotifyAnObserver("Finish", mModel.Result);
            // A loss in a BATTLE_UNDERPALACE fight gets no replay option; the win popup takes no
            // replay flag at all.
            bool canReplay = mModel.battleType != BattleType.BATTLE_UNDERPALACE;
            if (mModel.Result == BattleResult.Victory) BattleWinPopup.Show(mModel.battleResult, OnResultClose);
            else BattleLosePopup.Show(mModel.battleResult, OnResultClose, canReplay);
        }

        private void SetHp(FightKillValue kill)
        {
            UIBattleTeam team = GetTeam(kill.serverid, kill.userid, kill.tid);
            // Unknown teams and kills whose isBi is 1 change nothing.
            if (team == null || kill.isBi == 1) return;
            // On death, the side total drops by the team's whole current HP; otherwise it drops by
            // the gap to the reported currentHp. For example, curHp 80 and currentHp 50 subtract
            // 30.
            OnChangeHp(kill.isDie == 1 ? team.curHp : team.curHp - kill.currentHp, team.isOwn);
            team.ChangeForse(kill.currentHp);
        }

        /// <summary>
        /// 2 replays the fight; anything else closes the battle screen.
        /// </summary>
        private void OnResultClose(object type)
        {
            if ((int)type == 2)
            {
                // Replay reuses this view: Play destroys and respawns the teams and rewinds the
                // model's cursor.
                Play();
                return;
            }
            // Any other value hides the module first and then lets the model close the battle.
            ModuleManager.Hide(view.gameObject, true);
            mModel.CloseBattle();
        }
    }
}
