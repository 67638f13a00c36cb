/*
 * Shows one battle unit as a group of soldier sprites built from a team model config, and adds or
 * fades soldiers as its HP changes. InitData chooses config tables by heroId range, spawns the
 * soldiers and applies the starting HP through ChangeForse. The attack methods chain timed steps
 * through UpdateManager.DelayCall, with each delay divided by BattleModel.TimeScale. They report
 * HP loss back to the controller through changeHpHandler. Three panels use consecutive depths:
 * soldiers at the bottom, buffs above them and effects on top.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 战斗队伍显示层
/// </summary>
public class UIBattleTeam : MonoBehaviour
{
    #region 静态变量
    /// <summary>
    /// Reference distance for MoveForth: a move of DIST units takes the full given duration, and
    /// shorter moves take proportionally less.
    /// </summary>
    public const float DIST = 400.0f;
    public const int OFFSET_X = 33;
    public const int OFFSET_Y = 16;
    public const float TRACK_SPEED = 700.0f;
	/// <summary>
	/// Upper bound, in seconds at TimeScale 1, of the random start delay for each soldier in a
	/// ranged attack.
	/// </summary>
	public const float RANDOM = 0.7f;
    public const float TRACK_TIME = 0.5f;
    public const float MOVE_TIME = 0.4f;
    public const float ATTACK_TIME = 0.6f;
    public const float ATTACK_DELAY = 1f;
    /// <summary>
    /// Fade time for soldiers appearing or vanishing; it is also the cap of the random stagger in
    /// PlayAttackAnim.
    /// </summary>
    public const float ALPHA_DELAY = 0.3f;
    #endregion

    #region 成员变量
    /// <summary>
    /// Callbacks set by the controller: a click on this team, an HP change (amount lost and side),
    /// and the lookup of a target team by serverid, userid and tid.
    /// </summary>
    public EventHandler eventHandler;
    public BattleController.ChangeHpHandler changeHpHandler;
    public BattleController.GetTeamHandler getTeamHandler;

    /// <summary>
    /// Defaults that apply until InitData reads the arms id. mForces is the soldier count currently
    /// laid out, and ChangeForse compares each new layout against it.
    /// </summary>
    protected int mArms = 90;
    protected int mForces = 9;

    protected ArmyInfoValue mData;
    /// <summary>
    /// Soldier animations keyed by 1-based slot. Entries stay here after a soldier fades out, so
    /// AddSoldier can bring the same object back.
    /// </summary>
    protected Dictionary<int, UIActionAnimation> mSoldiers;
    /// <summary>
    /// 队伍位置配置
    /// </summary>
    protected XmlTeamModel mTeamConfig;
    /// <summary>
    /// 当前兵力
    /// </summary>
    protected int mCurHp;
    /// <summary>
    /// 当前回合
    /// </summary>
    protected int mCurBout;
    /// <summary>
    /// 是否我方
    /// </summary>
    protected bool mIsOwn = true;
    protected bool mIsDie = false;
    /// <summary>
    /// Remaining rounds per buff id, kept only for buffs with an animation; mBuffs holds the
    /// matching effect object under the same key.
    /// </summary>
    protected Dictionary<string, int> mBuffBout;
    protected Dictionary<string, GameObject> mBuffs;

    protected UILabel mLbName;
    protected BattleShaker mShaker;
    /// <summary>
    /// HP layout tables; only the list matching the config type (1 or 2) is loaded.
    /// </summary>
    protected List<XmlTeamModelA> mTypesA;
    protected List<XmlTeamModelB> mTypesB;

    private BattleModel mBattleModel;

	private UIPanel mEffectPanel;
	private UIPanel mBuffPanel;
	private UIPanel mSoldierPanel;
    private GameObject mFire;
    /// <summary>
    /// Captured once at initialization. Attackers charge toward this point in PlayCloseAttack, even
    /// after this team has moved.
    /// </summary>
    private Vector3 mStartPosition;
    /// <summary>
    /// 伤害文本容器
    /// </summary>
    protected GameObject mLabelPrefab;
    private bool mIsInitialize = false;
    /// <summary>
    /// 上一步移动距离
    /// </summary>
    protected float mLastDist;
    #endregion

    #region 属性
    /// <summary>
    /// 士兵数据，不包含武将
    /// </summary>
    public ArmyInfoValue data
    {
        get
        {
            return mData;
        }
    }

    /// <summary>
    /// 当前兵种
    /// </summary>
    public int arms
    {
        get
        {
            return mArms;
        }
    }

    /// <summary>
    /// 当前兵力
    /// </summary>
    public int forces
    {
        get
        {
            return mForces;
        }
    }

    /// <summary>
    /// 当前兵力
    /// </summary>
    public int curHp
    {
        get
        {
            return mCurHp;
        }
    }

    /// <summary>
    /// 当前回合
    /// </summary>
    public int curBout
    {
        get
        {
            return mCurBout;
        }
    }

    public bool isOwn
    {
        get
        {
            return mIsOwn;
        }
    }

    public bool isDie
    {
        get
        {
            return mIsDie;
        }
    }

    public Dictionary<string, int> buffBout
    {
        get
        {
            return mBuffBout;
        }
    }

    public Vector3 startPosition
    {
        get
        {
            return mStartPosition;
        }
    }
    #endregion

    #region 初始化方法
    protected virtual void Start ()
    {
        if (!mIsInitialize)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Runs from Start or InitData, whichever comes first. The flag stops a second run, which would
    /// replace the dictionaries and lose the spawned soldiers.
    /// </summary>
    protected virtual void Initialize ()
    {
        mSoldiers = new Dictionary<int, UIActionAnimation>();
        mBuffBout = new Dictionary<string, int>();
        mBuffs = new Dictionary<string, GameObject>();

        mSoldierPanel = UnityHelper.Get<UIPanel>(transform, "SoldierPanel");
        mBuffPanel = UnityHelper.Get<UIPanel>(transform, "BuffPanel");
        mEffectPanel = UnityHelper.Get<UIPanel>(transform, "EffectPanel");
        mFire = UnityHelper.GetObject(mBuffPanel.transform, "Fire");
        mFire.SetActive(false);
        // Read before any tween moves the team, so it stays the home position.
        mStartPosition = localPosition;

        mLbName = UnityHelper.GetLabel(mBuffPanel.transform, "Name");
        mLabelPrefab = AssetManager.LoadAtModule("BattleLabel", "Battle");

        mBattleModel = ModelManager.GetModel<BattleModel>();
        // When the battle ends, OnBattleFinish hides the effect and buff panels.
        mBattleModel.AddObserver("Finish", new NotificationObserver(OnBattleFinish));
        // A click anywhere on the soldier panel reports this team through eventHandler.
        UIEventListener.Get(mSoldierPanel.gameObject).onClick = OnClickTeam;

        mIsInitialize = true;
    }
    #endregion

    protected void OnDestroy()
    {
        if (mBattleModel != null)
        {
            mBattleModel.RemoveObserver("Finish", new NotificationObserver(OnBattleFinish));
        }
    }

    private void OnBattleFinish(object data)
    {
        mEffectPanel.gameObject.SetActive(false);
        mBuffPanel.gameObject.SetActive(false);
    }

    #region 初始化队伍
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData (ArmyInfoValue vo, int depth, BattleShaker shaker, bool isOwn = true)
    {
        if (!mIsInitialize)
        {
            Initialize();
        }
        mData = vo;
        mIsOwn = isOwn;
        mShaker = shaker;
        // Consecutive depths keep buffs drawn over soldiers and effects over both.
        mSoldierPanel.depth = depth;
        mBuffPanel.depth = depth + 1;
        mEffectPanel.depth = depth + 2;

        // The heroId ranges are checked from the highest down, so each id takes the first
        // threshold it exceeds. For example, 11005000 fails the first three checks and reads
        // XmlHero, while 11020000 reads XmlNpcHero. Ids of 11000000 or below hide the team and
        // stop here.
        SetVisable(true);

        // 如果是NPC队伍
        if (mData.heroId > 30000000)
        {
            XmlNpcHero hero = XmlModel.Get<XmlNpcHero>(mData.heroId);
            if (hero != null)
            {
                mArms = hero.arms_id;
                mTeamConfig = XmlModel.Get<XmlTeamModel>(hero.model_id);
            }
        }

        // 如果是敌对队伍
        else if (mData.heroId > 26000000)
        {
            XmlEnemy enmy = XmlModel.Get<XmlEnemy>(mData.heroId);
            if (enmy != null)
            {
                mArms = enmy.job_number;
                mTeamConfig = XmlModel.Get<XmlTeamModel>(enmy.model_id);
            }
        }

        // 是否NPC将领
        else if (mData.heroId > 11010000)
        {
            XmlNpcHero hero = XmlModel.Get<XmlNpcHero>(mData.heroId);
            if (hero != null)
            {
                mArms = hero.arms_id;
                mTeamConfig = XmlModel.Get<XmlTeamModel>(hero.model_id);
            }
        }

        // 是否玩家武将
        else if (mData.heroId > 11000000)
        {
            XmlHero hero = XmlModel.Get<XmlHero>(mData.heroId);
            if (hero != null)
            {
                mArms = hero.arms_id;
                mTeamConfig = XmlModel.Get<XmlTeamModel>(hero.model_id);
            }
        }

        // 剩下则设置为隐藏
        else
        {
            SetVisable(false);
            return;
        }

        // Type 1 and type 2 configs each get their own HP layout table, and the other list is
        // nulled so ChangeForse reads only the matching one.
        if (mTeamConfig.type == 1)
        {
            mTypesA = XmlModel.GetAll<XmlTeamModelA>();
            mTypesB = null;
        }
        else if (mTeamConfig.type == 2)
        {
            mTypesA = null;
            mTypesB = XmlModel.GetAll<XmlTeamModelB>();
        }

        // 远程25个 近战9个
        if (mTeamConfig.type == 3)
        {
            // Type 3 fills 25 slots in lines of 5 with a random spread of 10. Every other type
            // fills 9 slots with the default line width and spread.
            AddSoldiers(25, 5, 10.0f);
        }
        else
        {
            AddSoldiers(9);
        }

        mCurHp = mData.hpCur;
        // Subtracting zero keeps mCurHp as it is and only runs the layout pass, which trims the
        // soldiers to match the starting HP.
        ChangeForse(0, false);

        if (mData.skillIdInfoVO != null)
        {
            // A starting skill round of 0 shows the fire marker at once through ChangeBout.
            mCurBout = mData.skillIdInfoVO.skill_round;
            ChangeBout(mCurBout);
        }
    }

    /// <summary>
    /// Spawns slots 1 to count in order, then notifies "Loaded" to BattleModel observers once all
    /// of them exist.
    /// </summary>
    protected void AddSoldiers (int count, int line = 3, float random = 5.0f)
    {
        for (int i = 1; i <= count; ++i)
        {
            AddSoldier(i, line, random);
        }
        mBattleModel.NotifyAnObserver("Loaded", null);
    }

    protected void AddSoldier (int pos, int count = 3, float random = 5.0f)
    {
        // A slot that already has a soldier is reactivated and faded back in rather than
        // instantiated again.
        if (mSoldiers.ContainsKey(pos))
        {
            mSoldiers[pos].gameObject.SetActive(true);
            TweenAlpha.Begin(mSoldiers[pos].gameObject, ALPHA_DELAY, 1.0f);
            return;
        } 
        else if (mTeamConfig.GetArmry(pos - 1) == "0")
        {
            // A slot whose config entry is "0" gets no soldier.
            return;
        }
        // Own teams load the DOWN-facing prefab and other teams the UP-facing one, taken from the
        // hero prefab cache.
        GameObject soldierPrefab = AssetManager.GetHeroPrefabCache(mTeamConfig.GetArmry(pos - 1), mIsOwn ? UIActionAnimation.Dire.DOWN : UIActionAnimation.Dire.UP);
        if (soldierPrefab == null)
        {
            return;
        }
        GameObject soldier = GameObject.Instantiate(soldierPrefab) as GameObject;
        soldier.name = "soldier" + pos;
        soldier.transform.parent = mSoldierPanel.transform;
        soldier.transform.localScale = new Vector3(mTeamConfig.GetScale(pos - 1), mTeamConfig.GetScale(pos - 1));
        // Position comes from the slot number, the config offsets, the side, the line width and
        // the random spread. Depth comes from the slot, the side and the line width.
        soldier.transform.localPosition = BattleController.GetVectorByPos(pos, mTeamConfig.offsetX, mTeamConfig.offsetY, mIsOwn, count, random);
        soldier.GetComponent<UISprite>().depth = BattleController.GetDepthByPos(pos, mIsOwn, count);
		UIActionAnimation anim = soldier.GetComponent<UIActionAnimation>();
        // Each soldier gets the team's arms id, which InitData sets before any soldier spawns.
        anim.arms = arms;
        mSoldiers.Add(pos, anim);
    }

    protected void RemoveSoldier (int pos)
    {
        if (mSoldiers.ContainsKey(pos))
        {
            // The fade-out ends by deactivating the soldier. The dictionary entry stays, so the
            // slot can be restored later.
            TweenAlpha tween = TweenAlpha.Begin(mSoldiers[pos].gameObject, ALPHA_DELAY, 0f);
            EventDelegate.Add(tween.onFinished, () =>
            {
                mSoldiers[pos].gameObject.SetActive(false);
            }, true);            
        }
    }
    #endregion

    #region 坐标相关
    /// <summary>
    /// 部队的坐标，相对于战场的中心
    /// </summary>
    public Vector3 localPosition
    {
        get
        {
            // Position in the space of the grandparent transform, so teams under different parents
            // can be compared in one space.
            return transform.parent.parent.InverseTransformPoint(transform.position);
        }
    }

    public Vector3 InEffectPosition(Vector3 position)
    {
        return mEffectPanel.transform.InverseTransformPoint(position);
    }

    /// <summary>
    /// 当前小队缩放
    /// </summary>
    public Vector3 localScale
    {
        get
        {
            return transform.localScale;
        }
    }
    #endregion

    #region 攻击类
    /// <summary>
    /// 显示武将名字
    /// </summary>
    public string heroName
    {
        get
        {
            return mLbName.text;
        }
        set
        {
            mLbName.gameObject.SetActive(true);
            mLbName.text = value;
        }
    }

    /// <summary>
    /// Each active soldier starts its attack after its own random delay of up to ALPHA_DELAY
    /// seconds, so the swings are staggered.
    /// </summary>
    public void PlayAttackAnim()
    {
        foreach (UIActionAnimation anim in mSoldiers.Values)
        {
            if (!anim.gameObject.activeSelf)
                continue;
            float random = UnityEngine.Random.Range(0, ALPHA_DELAY);
            UpdateManager.GetInstance().DelayCall((object go) =>
            {
                UIActionAnimation soldieranim = go as UIActionAnimation;
                soldieranim.PlayAttackAction(mBattleModel.TimeScale);
            }, random, anim);
        }
    }

    /// <summary>
    /// 释放战斗特效
    /// </summary>
    /// <returns>The effect.</returns>
    public float PlayEffect(string type, int id, Vector3 start, UIBattleTeam target = null, bool isLookAt = false, float scale = 360f)
    {
        // If no effect exists for this id, an effect named after the type itself is loaded
        // instead.
        GameObject effect = AssetManager.LoadAttackEffect(id.ToString(), type);
        if (effect == null)
        {
            Logger.Log("不存在" + type + "模型: " + id);
            effect = AssetManager.LoadAttackEffect(type, type);
        }
        effect.transform.parent = mEffectPanel.transform;
        effect.transform.localScale = new Vector3(scale, scale, scale);
        effect.transform.localPosition = start;
        UIParticleSystem particle = effect.GetComponent<UIParticleSystem>();
        // Only Fly effects travel, and their travel time is returned. A Fire effect with isLookAt
        // turns toward the target. Every other effect just becomes visible, and 0 is returned.
        if (target != null && type == "Fly")
        {
            // Travel speed is multiplied by TimeScale, and the target is converted into
            // effect-panel space.
            return particle.Move(TRACK_SPEED * mBattleModel.TimeScale, InEffectPosition(target.transform.position));
        }
        else if (target != null && type == "Fire" && isLookAt)
        {
            particle.LookAt(InEffectPosition(target.transform.position));
        }
        else
        {
            particle.SetVisable(true);
        }
        return 0f;
    }

    public void PlayFireEffect(int id, UIBattleTeam target = null, bool isLookAt = false)
    {
        PlayEffect("Fire", id, InEffectPosition(transform.position), target, isLookAt);
    }

    /// <summary>
    /// 释放飞行特效
    /// </summary>
    /// <returns>耗时</returns>
    public float PlayFlyEffect(int id, UIBattleTeam target)
    {
        return PlayEffect("Fly", id, InEffectPosition(transform.position), target);
    }

    /// <summary>
    /// 二段特效
    /// </summary>
    /// <param name="id">特效id</param>
    public void PlayHitEffect(int id)
    {
        PlayEffect("Hit", id, InEffectPosition(transform.position));
    }

    public void PlayRemoteAttack(UIBattleTeam target, FightKillValue targetData, VoidEventHandler onFinish)
    {
        // Each active soldier swings after a random delay, then fires a projectile ATTACK_TIME
        // later from its own position. The hit and finish delays are computed when this method
        // runs, using TRACK_TIME. At TimeScale 1 the hit shows at 0.5 + 0.6 + 0.35 = 1.45 s and
        // onFinish runs at 2.45 s; at TimeScale 2 both times halve.
        float trackTime = TRACK_TIME;
        foreach (UIActionAnimation anim in mSoldiers.Values)
        {
            if (!anim.gameObject.activeSelf)
                continue;
            float random = UnityEngine.Random.Range(0f, RANDOM / mBattleModel.TimeScale);
            UpdateManager.GetInstance().DelayCall((object go) =>
            {
                UIActionAnimation soldieranim = go as UIActionAnimation;
                soldieranim.PlayAttackAction(mBattleModel.TimeScale);
                UpdateManager.GetInstance().DelayCall((object rootgo) =>
                {
                    UIActionAnimation rootsoldier = rootgo as UIActionAnimation;
                    // The projectile uses the arms id as its effect id and a scale of 150 instead
                    // of the default 360.
                    trackTime = PlayEffect("Fly", arms, InEffectPosition(rootsoldier.transform.position), target, false, 150);
                }, ATTACK_TIME / mBattleModel.TimeScale, soldieranim);
            }, random, anim);
        }
        UpdateManager.GetInstance().DelayCall(() =>
        {
            target.ShowHitInfo(targetData);
            AudioManager.PlaySound("battle_" + arms);
        }, (trackTime + ATTACK_TIME + 0.35f) / mBattleModel.TimeScale);
        UpdateManager.GetInstance().DelayCall(onFinish, (ATTACK_TIME + trackTime + 0.35f + ATTACK_DELAY) / mBattleModel.TimeScale);
    }

    public void PlayCloseAttack(UIBattleTeam target, FightKillValue targetData, VoidEventHandler onFinish)
    {
        // Timeline at TimeScale 1: the charge lasts up to 0.4 s, the swing starts at 0.4 s, the
        // hit shows at 1.0 s, the move back starts at 1.4 s, and onFinish runs at 2.4 s.
        MoveForth(target.startPosition, MOVE_TIME / mBattleModel.TimeScale);
        UpdateManager.GetInstance().DelayCall(() =>
        {
            PlayAttackAnim();
            // Arms 93 plays its sound on the swing; every other arms id plays it on the hit.
            if (arms == 93)
            {
                AudioManager.PlaySound("battle_" + arms);
            }
            UpdateManager.GetInstance().DelayCall(() =>
            {
                target.ShowHitInfo(targetData);
                if (arms != 93)
                {
                    AudioManager.PlaySound("battle_" + arms);
                }
                UpdateManager.GetInstance().DelayCall(() =>
                {
                    MoveBack(MOVE_TIME / mBattleModel.TimeScale);
                }, MOVE_TIME / mBattleModel.TimeScale);
                UpdateManager.GetInstance().DelayCall(onFinish, 1.4f / mBattleModel.TimeScale);
            }, ATTACK_TIME / mBattleModel.TimeScale);
        }, MOVE_TIME / mBattleModel.TimeScale);
    }

    public void PlaySkillAttack(int akEffectId, int dfEffectId, int akControl, int dfControl, FightKillValue[] beKillers, FightKillValue[] killers, VoidEventHandler onFinish)
    {
        // Plays the swing and the fire effect at once. After ATTACK_TIME, a flying effect goes to
        // each target found, and each hit shows when its effect lands. Targets in beKillers shake
        // the screen only when dfControl is 2, while targets in killers always shake it.
        PlayAttackAnim();
        PlayFireEffect(akEffectId);
        UpdateManager.GetInstance().DelayCall(() =>
        {
            if (akControl == 2)
            {
                mShaker.Shake(MOVE_TIME, BattleShaker.Type.Horizontal);
            }
            for (int i = 0; i < beKillers.Length; ++i)
            {
                // A team the handler cannot find is skipped, with no effect and no hit.
                UIBattleTeam target = getTeamHandler(beKillers[i].serverid, beKillers[i].userid, beKillers[i].tid);
                if (target != null)
                {
                    float trackTime = PlayFlyEffect(akEffectId, target);
                    // Each target's own FightKillValue is passed as the state argument, so every
                    // delayed call shows that target's numbers.
                    UpdateManager.GetInstance().DelayCall((object data) =>
                    {
                        if (dfControl == 2)
                        {
                            mShaker.Shake(MOVE_TIME, BattleShaker.Type.Horizontal);
                        }
                        target.ShowHitInfo(data as FightKillValue, dfEffectId);                        
                    }, trackTime / mBattleModel.TimeScale, beKillers[i]);
                }
            }
            for (int i = 0; i < killers.Length; ++i)
            {
                UIBattleTeam target = getTeamHandler(killers[i].serverid, killers[i].userid, killers[i].tid);
                if (target != null)
                {
                    float trackTime = PlayFlyEffect(akEffectId, target);
                    UpdateManager.GetInstance().DelayCall((object data) =>
                    {
                        mShaker.Shake(MOVE_TIME, BattleShaker.Type.Horizontal);
                        target.ShowHitInfo(data as FightKillValue, dfEffectId);
                    }, trackTime / mBattleModel.TimeScale, killers[i]);
                }
            }
            // onFinish runs a fixed 1.5 s (scaled by TimeScale) after the effects are launched,
            // whatever their travel times.
            UpdateManager.GetInstance().DelayCall(onFinish, 1.5f / mBattleModel.TimeScale);
        }, ATTACK_TIME / mBattleModel.TimeScale);
    }
    #endregion

    /// <summary>
    /// 被攻击方显示文本、受击帧动画
    /// </summary>
    public void ShowHitInfo(FightKillValue data, int effectId = 0)
    {
        // When isBi is 1, only the miss label shows; HP, soldiers and the hit effect are left as
        // they are.
        if (data.isBi == 1)
        {
            ShowLabel(XmlModel.GetLanguage("battle_miss"), Color.red);
        }
        else
        {
            if (data.isBao == 1)
            {
                ShowLabel(XmlModel.GetLanguage("battle_baoji") + data.showNum, Color.yellow);
                mShaker.Shake(MOVE_TIME, BattleShaker.Type.Horizontal);
            }
            else
            {
                ShowLabel("-" + data.showNum, Color.red);
            }

            // 兵力状态变更
            changeHpHandler(data.isDie == 1 ? curHp : curHp - data.currentHp, isOwn);
            // The handler call just above reads the old curHp to report the HP lost: all of it
            // when isDie is 1, otherwise the difference (curHp 500 and currentHp 320 report 180).
            // Only after that does mCurHp take the new value.
            ChangeForse(data.currentHp);

            PlayHitEffect(effectId);
        }
    }

    public void ShowLabel(string text, Color color)
    {
        // Each call makes a new label instance, and UIBattleLabel runs its tween at the current
        // TimeScale.
        GameObject label = GameObject.Instantiate(mLabelPrefab) as GameObject;
        label.transform.parent = mEffectPanel.transform;
        // 大小同父游戏对象缩放程度
        label.transform.localScale = localScale;
        // 位置为父游戏对象坐标
        label.transform.localPosition = Vector3.zero;
        UIBattleLabel battlebel = label.GetComponent<UIBattleLabel>();
        battlebel.label.color = color;
        battlebel.label.text = text;
        battlebel.StartTween(mBattleModel.TimeScale);
    }

    /// <summary>
    /// 变更帧率
    /// </summary>
    public void ChangeFramerate(float timeScale)
    {
        // Inactive soldiers are updated too, so a restored soldier already plays at the new rate.
        foreach (UIActionAnimation anim in mSoldiers.Values)
        {
            anim.ChangeFramerate(timeScale);
        }
    }

    #region 响应
    private void OnClickTeam(GameObject go)
    {
        if (eventHandler != null)
        {
            eventHandler(this);
        }
    }
    #endregion

    #region 数值变更
    /// <summary>
    /// 变更兵力
    /// </summary>
    public void ChangeForse(int num, bool isCur = true)
    {
        // When isCur is true, HP is set to num; when false, num is subtracted from the current HP.
        if (isCur)
        {
            mCurHp = num;
        }
        else
        {
            mCurHp -= num;
        }
        
        string curPosition = string.Empty;
        float curDis = -1f;
        // The layout follows the HP ratio. Among table rows whose floor is below the ratio, the
        // row with the highest floor wins, whatever the row order. For example, floors 0, 0.3 and
        // 0.6 with a ratio of 0.5 pick the 0.3 row.
        float scale = (float)mCurHp / (float)mData.hpMax;
        // 近战类型
        if (mTeamConfig != null && mTeamConfig.type == 1)
        {
            foreach (XmlTeamModelA teamA in mTypesA)
            {
                if (curDis < teamA.floor && scale > teamA.floor)
                {
                    curPosition = teamA.position;
                    curDis = teamA.floor;
                }
            }
        }
        // 远程类型
        else if (mTeamConfig != null && mTeamConfig.type == 2)
        {
            foreach (XmlTeamModelB teamB in mTypesB)
            {
                if (curDis < teamB.floor && scale > teamB.floor)
                {
                    curPosition = teamB.position;
                    curDis = teamB.floor;
                }
            }
        }

        // 如果兵力为0 则消失队伍
        if (mCurHp <= 0 || curPosition == string.Empty || scale == 0f)
        {
            // The team is hidden when HP is gone or no row matched. A ratio of exactly 0 can match
            // no floor of 0 or more, because the test is strict.
            SetVisable(false);
            return;
        }

        // The row's position is a '|'-separated list of slot numbers to show; e.g. "1|2|5" keeps
        // three soldiers. If the count is unchanged, nothing else is done.
        string[] position = curPosition.Split('|');
        if (mForces == position.Length)
        {
            return;
        }

        // 区分减兵
        if (mForces > position.Length)
        {
            // When the new layout has fewer slots, every spawned soldier whose key is missing from
            // the list fades out.
            List<int> removeKeys = new List<int>();
            bool finded;
            foreach (int key in mSoldiers.Keys)
            {
                finded = true;
                for (int curPos = 0; curPos < position.Length; ++curPos)
                {
                    int need = int.Parse(position[curPos]);
                    if (need == key)
                    {
                        finded = false;
                        break;
                    }
                }
                if (finded)
                {
                    removeKeys.Add(key);
                }
            }
            foreach (int remove in removeKeys)
            {
                RemoveSoldier(remove);
            }
        }
        // 区分加兵
        else if (mForces < position.Length)
        {
            // When the new layout has more slots, each listed slot that has no soldier yet is
            // spawned with the default line width.
            foreach (string curPos in position)
            {
                if (!mSoldiers.ContainsKey(int.Parse(curPos)))
                {
                    AddSoldier(int.Parse(curPos));
                }
            }
        }
        // The count is stored only after a change, so the next call compares against the layout
        // now on screen.
        mForces = position.Length;
    }

    /// <summary>
    /// 变更回合
    /// </summary>
    public void ChangeBout(int bout)
    {
        mCurBout = bout;
        // The fire marker shows only while the round counter is 0.
        mFire.SetActive(mCurBout == 0);
    }
    #endregion

    #region Buff处理方法
    /// <summary>
    /// 添加Buff
    /// </summary>
    public void AddBuff(string buff, int round)
    {
        // Buff ids arrive comma-separated, and ids without an animation are ignored. A repeated id
        // adds its rounds to the running count; e.g. adding "a" for 2 rounds, then for 1, gives 3.
        string[] buffs = buff.Split(',');
        for (int i = 0; i < buffs.Length; ++i)
        {
            XmlBuff buffVO = XmlModel.Get<XmlBuff>(buffs[i]);
            // 如有动画
            if (buffVO.animation_if == 1)
            {
                if (mBuffBout.ContainsKey(buffs[i]))
                {
                    mBuffBout[buffs[i]] += round;
                }
                else
                {
                    GameObject gameObject = CreateBuff(buffs[i]);
                    // A buff is tracked only if its effect object was created, so both
                    // dictionaries always hold the same keys.
                    if (gameObject != null)
                    {
                        mBuffBout.Add(buffs[i], round);
                        mBuffs.Add(buffs[i], gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 移除Buff
    /// </summary>
    public void RemoveBuff(string buff, int round)
    {
        string[] buffs = buff.Split(',');
        for (int i = 0; i < buffs.Length; ++i)
        {
            XmlBuff buffVO = XmlModel.Get<XmlBuff>(buffs[i]);
            // 如有动画
            if (buffVO.animation_if == 1)
            {
                if (mBuffBout.ContainsKey(buffs[i]))
                {
                    // Rounds count down. At 0 or below, the effect object is destroyed and both
                    // entries are removed.
                    mBuffBout[buffs[i]] -= round;
                    if (mBuffBout[buffs[i]] <= 0)
                    {
                        mBuffBout.Remove(buffs[i]);
                        GameObject.Destroy(mBuffs[buffs[i]].gameObject);
                        mBuffs.Remove(buffs[i]);
                    }
                }
                else
                {
                    Logger.Log("不存在buff: " + buffs[i]);
                }
            }
        }
    }

    private GameObject CreateBuff(string id)
    {
        XmlBuff buffVO = XmlModel.Get<XmlBuff>(id);
        if (buffVO.animation_if == 1)
        {
            GameObject prefab = AssetManager.LoadBuffEffect(buffVO.animation_id_effect);
            if (prefab != null)
            {
                GameObject gameObject = GameObject.Instantiate(prefab) as GameObject;
                gameObject.transform.parent = mBuffPanel.transform;
                // The effect uses the same 360 scale as PlayEffect's default and is centred on the
                // buff panel.
                gameObject.transform.localScale = new Vector3(360f, 360f, 360f);
                gameObject.transform.localPosition = Vector3.zero;
                return gameObject;
            }
            else
            {
                Logger.Log("不存在buff模型: " + buffVO.animation_id_effect);
            }
        }
        return null;
    }
    #endregion

    #region 死亡/复活相关
    public void SetVisable(bool isVisable)
    {
        // Hiding the team marks it dead. The effect panel stays active, so labels and hit effects
        // already showing keep playing.
        mIsDie = !isVisable;
        mSoldierPanel.gameObject.SetActive(isVisable);
        mBuffPanel.gameObject.SetActive(isVisable);
    }

    /// <summary>
    /// 复活
    /// </summary>
    /// <param name="num">数量</param>
    public void Rebirth (int num)
    {
        // Sets HP to num and re-lays out the soldiers. The negative amount tells the controller
        // that HP was gained.
        ChangeForse(num);

        changeHpHandler(-num, mIsOwn);

        // Buffs do not survive a rebirth: their effects are destroyed and the round counts are
        // cleared.
        mBuffBout.Clear();
        foreach (string key in mBuffs.Keys)
        {
            GameObject.Destroy(mBuffs[key].gameObject);
        }
        mBuffs.Clear();
        mBuffBout.Clear();

        // The team is shown again even if ChangeForse just hid it.
        SetVisable(true);
    }
    #endregion

    #region 移动相关
    /// <summary>
    /// 移动部队
    /// </summary>
    public void MoveTo (int pos = -1, float duration = 0.5f)
    {
        if (pos == -1)
        {
            // By default the target is three positions lower, so pos 5 becomes 2. A result of 0 or
            // less leaves both the team and mData.pos unchanged.
            pos = mData.pos - 3;
        }
        if (pos > 0)
        {
            TweenPosition.Begin(gameObject, duration, BattleController.GetVectorByPos(pos, mIsOwn, 3, 0));
            // Storing the new pos makes MoveBack return to this spot after a charge.
            mData.pos = pos;
        }
    }

    public void MoveForth (Vector3 target, float duration)
    {
        // The target is offset by (-28, -13) for own teams and (+28, +13) for others, so the team
        // does not land on the target's exact point.
        target.x += (mIsOwn ? -1 : 1) * 28;
        target.y += (mIsOwn ? -1 : 1) * 13;
        // Duration scales with distance: 200 units at a DIST of 400 gives mLastDist 0.5, so a 0.4
        // s move takes 0.2 s.
        mLastDist = (localPosition - target).magnitude / DIST;
        duration = duration * mLastDist;
        TweenPosition.Begin(gameObject, duration, target).method = UITweener.Method.EaseInOut;
    }

    public void MoveBack (float duration)
    {
        duration = duration * mLastDist;
        // The team returns to the slot position for mData.pos, using the distance factor saved by
        // the last MoveForth.
        TweenPosition.Begin(gameObject, duration, BattleController.GetVectorByPos(mData.pos, mIsOwn, 3, 0)).method = UITweener.Method.EaseInOut;
	}
    #endregion
}
