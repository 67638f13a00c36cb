/*
 * Runs a step-numbered tutorial over the game's UI, with the current step held in GuideModel.Step.
 * NextAction looks up a public method named "Action" plus that number by reflection, advances the
 * step, and invokes the method. Each action does one or more of these things: highlights a target
 * with the overlay and arrow, shows a localized dialog, or switches modules. It then arranges for
 * the next step to run on a dialog click, a click handler, a timed delay, or a notification from
 * one of the cached models; most of these handlers unsubscribe themselves when they fire. Actions
 * redirect the flow by writing Step directly or through JumpAction, and many reuse another
 * action's body. Start resolves the widgets, fills the save-point table and subscribes to the
 * guide model before the first step runs; a missing highlight target or an exception raised while
 * NextAction runs an action closes the guide.
 */
using System;
using System.Reflection;
using UnityEngine;
using System.Collections.Generic;

public class GuideController : Controller
{
    /// <summary>
    /// Static, so it is shared by every instance and built only once, in InitStaticValue. Keys are
    /// step numbers and values are what NextAction passes to GuideModel.DoSaveStep when it reaches
    /// that step: arriving at step 106 calls DoSaveStep(1) before Action106 runs.
    /// </summary>
    private static Dictionary<int, int> SavePoint;

    /// <summary>
    /// Audio source on this object; PlaySound swaps its clip and restarts it, and HideTalker stops
    /// it.
    /// </summary>
    private AudioSource mSound;

    // 引导遮罩
    private GuideOverlay mOverlay;
    // 遮罩指示器
    private GuideArrow mArrow;
    // 引导对话框
    private GuideTalker mTalker;
    // 滑动动画
    private GameObject mHand;
    // 全屏遮罩
    private GameObject mFullOver;

    // 是否已经执行过
    private bool mIsAction = false;
    // 当前类型
    private Type mType;
    // 引导
    private GuideModel mModel;
    // 远征
    private ExpeditionModel mExpeditionModel;
    // 战斗
    private BattleModel mBattleModel;
    // 武将
    private GeneralsModel mGeneralsModel;
    // 城池
    private CityModel mCityModel;
    // 酒馆
    private TavernModel mTavernModel;
    // 铁匠
    private SmithyModel mSmithyModel;
    // 任务
    private TaskModel mTaskModel;
    // 环世界
    private GlobalModel mGlobalModel;

	protected override void Start()
	{
        // Assigned here only; its use is elsewhere in the class hierarchy.
        mIsCorss = false;

		// Child widgets are found by name under this transform, so the guide prefab must contain
		// Overlay, Arrow, Talker, Hand and FullOverlay children.
		mSound = this.GetComponent<AudioSource> ();
		mOverlay = UnityHelper.Get<GuideOverlay>(this.transform, "Overlay");
		mArrow = UnityHelper.Get<GuideArrow>(this.transform, "Arrow");
		mTalker = UnityHelper.Get<GuideTalker>(this.transform, "Talker");
		mHand = UnityHelper.GetObject(this.transform, "Hand");
		mFullOver = UnityHelper.GetObject (this.transform, "FullOverlay");

		// Must come before NextAction below, because NextAction reads SavePoint on its first call.
		InitStaticValue();
		// The runtime type, so the reflection lookup in NextAction searches the concrete
		// controller's methods.
		mType = GetType();
		mModel = ModelManager.GetModel<GuideModel>();
		// These two subscriptions are the only ones OnDestroy removes; each step's own observers
		// unsubscribe in their handlers.
		mModel.AddObserver("ExecuteAction", OnExecuteAction);
        mModel.AddObserver("Close", OnClose);

		// Models are fetched once here, and every action and callback below shares these
		// references.
		mExpeditionModel = ModelManager.GetModel<ExpeditionModel>();
		mBattleModel = ModelManager.GetModel<BattleModel>();
		mGeneralsModel = ModelManager.GetModel<GeneralsModel>();
		mCityModel = ModelManager.GetModel<CityModel>();
		mSmithyModel = ModelManager.GetModel<SmithyModel>();
		mTavernModel = ModelManager.GetModel<TavernModel>();
		mTaskModel = ModelManager.GetModel<TaskModel>();
		mGlobalModel = ModelManager.GetModel<GlobalModel>();

		// Starts at whatever step the model already holds, for example one set by the caller
		// before showing the guide.
		NextAction();
	}

	/// <summary>
	/// Resets the shared model's step to 0 and detaches the two observers added in Start. The null
	/// check covers an object destroyed before Start fetched the model.
	/// </summary>
	protected override void OnDestroy()
	{
		if(mModel != null)
		{
			mModel.Step = 0;
			mModel.RemoveObserver("ExecuteAction", OnExecuteAction);
            mModel.RemoveObserver("Close", OnClose);
		}
		base.OnDestroy();
	}

	// 初始化存档阶段点静态数据
	private void InitStaticValue()
	{
		// Filled on the first instance only; later guide instances reuse the same table.
		if(SavePoint == null)
		{
			SavePoint = new Dictionary<int, int>
			{
				{106, 1},
				{205, 2},
				{308, 3},
				{404, 4},
				{504, 5},
				{702, 7},
				{805, 8},
				{904, 9},
				{1003, 10},
				{1104, 11},
				{1203, 12},
				{1303, 13},
				{1405, 14},
				{1507, 15},
				{1608, 16},
				{1704, 17},
				{1804, 18},
				{1904, 19},
				{2108, 21},
				{2204, 22}
			};
		}
	}

	/// <summary>
	/// 执行下一个引导行为
	/// </summary>
	private void OnExecuteAction(object data)
	{
		// Handler for the guide model's ExecuteAction notification. It runs the current step only
		// while mIsAction is false.
		if (!mIsAction)
		{
			NextAction();
		}
	}

	/// <summary>
	/// 跳入某个指定步骤
	/// </summary>
	private void JumpAction(int step)
	{
		// Overwrites the step and runs it at once. For example, Action309 calls JumpAction(400),
		// which runs Action400 immediately and leaves Step at 401.
		mModel.Step = step;
		NextAction();
	}

	/// <summary>
	/// 延时下一个行为
	/// </summary>
	private void DelayNext(float time = 0.3f)
	{
		// Runs NextAction after the given delay through UIDelayCall on this object; the default is
		// 0.3 seconds.
		UIDelayCall.Begin(gameObject, time, NextAction);
	}

	/// <summary>
	/// 启动新手战斗
	/// </summary>
	private void DelayExecute(float time = 1.0f)
	{
		// Hands control back to GuideModel.ExecuteNext after the delay instead of running another
		// action here; each feature-unlock sequence ends this way.
		UIDelayCall.Begin(gameObject, time, mModel.ExecuteNext);
	}
	private void ClickNext(GameObject go)
	{
		// Adds to any existing click handlers rather than replacing them; ClickRender removes
		// itself on the first click, so one click advances exactly one step.
		UIEventListener.Get(go).onClick += ClickRender;
	}

	private void ClickRender(GameObject go)
	{
		// The handler is removed before anything else, so a second click on the same object does
		// not advance the guide again.
		if (go != null)
		{
			UIEventListener.Get(go).onClick -= ClickRender;

			// Turns back on the drag-scroll component that ShowWindowTab and several actions
			// disable while a list tab is highlighted; objects without one are left as they are.
			UIDragScrollView drag = go.GetComponent<UIDragScrollView>();
			if (drag != null)
			{
				drag.enabled = true;
			}

			NextAction();
		}
	}

	/// <summary>
	/// 调用下一个行为
	/// </summary>
	private void NextAction()
	{
		try
        {
			Logger.Log("======新手节点<" + mModel.Step + ">======");
            // Saving happens before the step body runs: reaching step 1003 first calls
            // DoSaveStep(10) and then invokes Action1003. Jumps and direct Step writes that land
            // on a key trigger the save too.
            if (SavePoint.ContainsKey(mModel.Step))
            {
                mModel.DoSaveStep(SavePoint[mModel.Step]);
            }
			// Step is incremented before the action is invoked, so inside ActionN the model holds
			// N+1. A plain NextAction inside an action continues at N+1, and reused bodies such as
			// Action200 calling Action100 continue at 201. Any action that writes Step itself
			// replaces that default successor.
			MethodInfo action = Helper.GetMethod(mType, "Action" + mModel.Step);
			mModel.Step++;
			action.Invoke(this, null);
		}
		catch
		{
			if(Config.IsDebug)
			{
				Alert.Show("Guide step: " + (mModel.Step - 1) + " exception!");
			}
			OnClose();
		}
	}

	// 计算视图大小及位置
	private Rect CalculateBounds(Transform trans)
	{
        // Size comes from the NGUI widget bounds relative to trans. Position comes from trans's
        // world position converted into this guide object's local space, so the rect's x and y are
        // the transform's position rather than a corner of the bounds.
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(trans);

        Vector3 pos = GetLocalPosition(trans.position);
		return new Rect{x = pos.x, y = pos.y, width = bounds.size.x, height = bounds.size.y};
	}

    // 获取模块下的游戏物体
    private GameObject GetModuleObject(string node)
    {
        // Looks under ModuleManager.Parent, where module windows such as Generals, Task, Tavern
        // and Smithy live.
        return UnityHelper.GetObject(ModuleManager.Parent, node);
    }

    // 获取Root下的游戏物体
    private GameObject GetRootObject(string node)
    {
        // Looks under the first UIRoot, where the City tree and popups such as
        // BattleWinPopup(Clone) are found.
        return UnityHelper.GetObject(UIRoot.list[0].gameObject, node);
    }

    // 获取引导窗口坐标
    private Vector3 GetLocalPosition(Vector3 world)
    {
        // Converts a world point into this guide object's local space, the same space
        // CalculateBounds returns.
        return transform.InverseTransformPoint(world);
    }

    // 获取引导窗口坐标
    private Vector3 GetLocalPosition(Transform trans, Vector3 pos)
    {
       // Takes a point in trans's local space, moves it to world space, then into the guide's
       // local space.
       Vector3 world = trans.TransformPoint(pos);
       return GetLocalPosition(world);
    }

    // 显示关闭按钮
    private void ShowCloseButton(GameObject go)
    {
        // Grows the highlight by 30 in width and height without moving it, so a 40×40 close button
        // gets a 70×70 highlight.
        ShowGuideObject(go, 0, 0, 30, 30);
    }

    // 显示某个游戏物体的遮罩
    private void ShowGuideObject(GameObject go, float offsetX = 0, float offsetY = 0, float offsetW = 0, float offsetH = 0, bool isOverlay = false)
    {
        // A missing target ends the whole guide instead of pointing at nothing.
        if (go == null)
        {
            OnClose();
            return;
        }
        Rect rect = CalculateBounds(go.transform);
        // Only a rect with both width and height zero counts as empty; a rect with just one zero
        // dimension is still shown.
        if (rect.width == 0 && rect.height == 0)
        {
            OnClose();
            return;
        }

        // Offsets are added to the measured rect and may be negative. ShowBuild's -200, -200 turns
        // a 360×300 building into a 160×100 highlight at the same position.
        rect.width += offsetW;
        rect.height += offsetH;
        rect.x += offsetX;
        rect.y += offsetY;

        // The overlay and the arrow always get the same final rect; isOverlay is passed only to
        // the overlay.
        mOverlay.Show(rect, isOverlay);
        mArrow.Show(rect);
    }

    // 显示某个范围的遮罩
    private void ShowRectObject(Rect rt, bool isOveraly = false)
    {
        // Applies the same emptiness rule as ShowGuideObject, but to a rect given directly, such
        // as the fixed task-reward rects.
        if (rt.width == 0 && rt.height == 0)
        {
            OnClose();
            return;
        }
        mOverlay.Show(rt, isOveraly);
        mArrow.Show(rt);
    }

	// 显示对话框
	private void CreateTalker(int talkId, float delay = 0f)
	{
		// The text key is "guide_" plus the id. With a positive delay, a click on the dialog waits
		// before the next step: CreateTalker(900, 0.5f) runs Action901 half a second after the
		// click. Otherwise the click runs NextAction at once.
		if (delay > 0)
		{
			ShowTalker(XmlModel.GetLanguage("guide_" + talkId), ()=> { DelayNext(delay); });
		}
		else
		{
			ShowTalker(XmlModel.GetLanguage("guide_" + talkId), NextAction);
		}
	}

	// 显示新功能开启提示
    private void ShowOpen()
    {
        // The open module is hidden, along with the overlay, only when something other than the
        // guide is current and the drag layer is not Home.
        if (ModuleManager.Current != null
            && ModuleManager.Current.name != "Guide"
            && ModuleManager.CurDrag.name != "Home")
        {
            ModuleManager.Hide();
            mOverlay.Hide();
        }
        // open_type 1 selects the skill-unlock text and any other value selects the
        // building-unlock text; open.name fills the format placeholder. Clicking the dialog
        // advances the guide.
        ShowTalker(string.Format(XmlModel.GetLanguage(mModel.open.open_type == 1 ? "guide_skillopen" : "guide_buildopen"), mModel.open.name), NextAction);
    }

    // 隐藏对话框
    private void HideTalker()
    {
		// Stops any playing guide audio along with hiding the dialog and the overlay.
		mSound.Stop ();
		mTalker.Hide();
        mOverlay.Hide();
    }

	// 播放声音
	private void PlaySound(string name)
	{
		// When sound is disabled the call changes nothing. A null or empty name stops playback;
		// any other name loads that clip from the Guide audio path and plays it from the start.
		if(!AudioManager.GetInstance().IsSound)
        {
            return;
        }

		if (name == null || name == string.Empty)
		{
			mSound.Stop();
			return;
		}

		string path = AssetURI.GetAudioPath("Guide", name);
		AudioClip sound = AssetManager.Load<AudioClip>(path);
		mSound.clip = sound;
		mSound.time = 0;
		mSound.Play ();
	}

	// 显示对话框
    private void ShowTalker(string msg, EventDelegate.Callback onClick = null)
    {
		// onClick may be null, in which case the dialog shows with no advancing callback.
		mTalker.Show(msg, onClick);
    }

    // 显示主城
    private void ShowHome()
    {
        // The unlock dialog comes first, and its click is what advances the guide. The Home module
        // and the hidden bottom toggle are set up while the player reads it.
        ShowOpen();
        ModuleManager.Show("Home", false);
        CityController.HideToggle();
    }

    // 显示主城某个建筑
    private void ShowBuild(string name)
    {
        // Scrolls the home map to the building and clears its onDrag, so dragging the highlighted
        // building cannot pan the map. SetDrag is subscribed before ClickNext's handler, so on the
        // click the drag handler is restored before the guide advances.
        HomeController.MoveToBuild(name);

        GameObject go = GetRootObject("City/Home/BuildScalePanel/BuildTransform/" + name);
        UIEventListener.Get(go).onDrag = null;
        UIEventListener.Get(go).onClick += SetDrag;
        // Shrinks the highlight by 200 in each dimension, keeping its measured position.
        ShowGuideObject(go, 0, 0, -200, -200);
        ClickNext(go);
    }

    private void SetDrag(GameObject go)
    {
        if (go != null)
        {
            UIEventListener.Get(go).onClick -= SetDrag;
            // The building sits at BuildScalePanel/BuildTransform/<name> under Home, so three
            // parents up is the Home object. Its HomeController's OnDragMap becomes the drag
            // handler again.
            UIEventListener.Get(go).onDrag = go.transform.parent.parent.parent.GetComponent<HomeController>().OnDragMap;
        }
    }

    // 显示一级菜单
    private void ShowMenu(string name, int index = 0, bool isAuto = true)
    {
        // The menu item is menu<index> inside the building's BuildMenuPopup(Clone). The highlight
        // moves up 5 and shrinks by 90×40.
        GameObject go = GetRootObject("City/Home/BuildScalePanel/BuildTransform/" + name + "/BuildMenuPopup(Clone)/CircleList/menu" + index);
        ShowGuideObject(go, 0, 5, -90, -40);
        // With isAuto false the caller must supply the advance itself; Action2103 does this by
        // waiting for OpenSmithy.
        if (isAuto)
        {
            ClickNext(go);
        }
    }

    // 显示模块的二级标签
    private void ShowWindowTab(string name, int index)
    {
        // Dragging is disabled so the tab press is not taken by the scroll view, and ClickRender
        // turns it back on before advancing. A missing tab throws on GetComponent, and
        // NextAction's catch closes the guide.
        GameObject go = GetModuleObject(name + "/Window/ScrollView/ListContent/TabItemRender" + index);
        go.GetComponent<UIDragScrollView>().enabled = false;
        ShowGuideObject(go, 0, 0, 0, 0);
        ClickNext(go);
    }

    // 显示底部导航栏
    private void ShowNavigation(string module, bool isAuto = true, bool isRing = false)
    {
        // Unlike ShowGuideObject, this has no null or size check and no offsets. isRing selects
        // the style of both the overlay and the arrow.
        GameObject go = CityController.GetNavigation(module);
        Rect rect = CalculateBounds(go.transform);
        mOverlay.Show(rect, isRing);
        mArrow.Show(rect, isRing);
        UIButton btn = go.GetComponent<UIButton>();
        // With isAuto false the caller waits for a model notification instead, as Action304 does
        // with OpenEquip.
        if (isAuto)
        {
            // The handler is added to the button's onClick as one-shot, so it advances the guide
            // only on the first click.
            EventDelegate.Add(btn.onClick, delegate ()
            {
                mOverlay.Hide();
                mArrow.Hide();
                NextAction();
            }, true);
        }
    }

    // 关闭引导
    private void OnClose(object data = null)
    {
        // The optional parameter lets this method serve as the guide model's Close observer as
        // well as being called directly. It hides this guide's own object through ModuleManager.
        ModuleManager.Hide(gameObject, true);
	}

	// 打开主界面到远征
	public void Action100()
	{
		// Hides the bottom toggle first, whichever branch follows.
		CityController.HideToggle();
		// If Expedition is already the drag module, the openMap notification would not come, so
		// the step advances immediately.
		if (ModuleManager.CurDrag.name != "Expedition")
		{
			ModuleManager.Show("Expedition", false);
			mExpeditionModel.AddObserver("openMap", OnOpenMap);
		}
		else
		{
			NextAction();
		}
	}

	private void OnOpenMap(object data)
	{
		// Unsubscribes before advancing, so a later openMap does not fire a second step.
		// Action1801 reuses this handler.
		mExpeditionModel.RemoveObserver("openMap", OnOpenMap);
		DelayNext();
	}

	// 打开黑幕
	public void Action101()
	{
		// Shows the overlay with a 1×1 rect at the origin, then holds it for 2 seconds before
		// Action102.
		mOverlay.Show(new Rect(0, 0, 1, 1));
        DelayNext(2f);
	}

	// 第一场战斗开始
	public void Action102()
	{
		// The overlay from Action101 is removed before the first dialog.
		mOverlay.Hide();
		CreateTalker(102);
	}

	// 地方已经探明
	public void Action103()
	{
		CreateTalker(103);
	}

	// 引导条至东江远征线路
	public void Action104()
	{
        mTalker.Hide();
        // Highlights the first expedition building; OpenMapPopup, posted when its popup opens,
        // advances the guide. Actions 203, 502 and 1802 repeat this with build1 to build3.
        GameObject go = GetRootObject("City/Expedition/BackGround/builds/build0");
		ShowGuideObject(go);
		mModel.AddObserver("OpenMapPopup", OnOpenMapPopup);
	}

	private void OnOpenMapPopup(object data)
	{
		// Shared by every map-building step, and each subscription is removed on its first
		// notification.
		mModel.RemoveObserver("OpenMapPopup", OnOpenMapPopup);
		NextAction();
	}

	// 点击攻击
	public void Action105()
	{
		GameObject go = GetRootObject("City/Expedition/ExpeditionPopup/Btn_fight");
		ShowGuideObject(go);
		// Both outcomes are watched: Result advances the guide and Error closes it. Each handler
		// removes only its own subscription.
		mBattleModel.AddObserver("Result", OnBattleResult);
        mBattleModel.AddObserver("Error", OnBattleError);
	}

    private void OnBattleError(object data)
    {
        mBattleModel.RemoveObserver("Error", OnBattleError);
        OnClose();
    }

	private void OnBattleResult(object data)
	{
		mBattleModel.RemoveObserver("Result", OnBattleResult);
		NextAction();
	}

	// 引导战斗继续
	public void Action106()
	{
		// Clears the guide UI so the battle plays unobstructed; ShowWin moves on to the step that
		// closes the result popup.
		mOverlay.Hide();
		mArrow.Hide();
		mBattleModel.AddObserver("ShowWin", OnBattleFinish);
	}

	private void OnBattleFinish(object data)
	{
		mBattleModel.RemoveObserver("ShowWin", OnBattleFinish);
		NextAction();
	}

	// 关闭战斗结果
	public void Action107()
	{
		CloseBattle(200);
	}

	/// <summary>
	/// 关闭战斗结果
	/// </summary>
	/// <param name="next">空值为自动转下一个Action,非空只跳到所指定的Action</param>
	private void CloseBattle(int next = 0)
	{
		// The confirm button of the battle win popup is looked up from the UI root.
		GameObject go = GetRootObject("BattleWinPopup(Clone)/Buttons/btnConfirm"); 
		ShowGuideObject(go);
		// next replaces the successor that NextAction already set. In Action107, Step is 108 on
		// entry; CloseBattle(200) makes it 200, so the confirm click runs Action200 after 0.6
		// seconds. With next left at 0, the following step runs.
		if (next > 0)
		{
			mModel.Step = next;
		}
		EventDelegate.Add(go.GetComponent<UIButton>().onClick, delegate()
		{
			DelayNext(0.6f);
		});
    }

	// 第二场战斗开始
	public void Action200()
	{
		// Reuses Action100. Step is already 201, so Action100's advance runs Action201.
		Action100();
	}

	// 第二场战斗开始
	public void Action201()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(201);
	}

	// 第二场战斗开始
	public void Action202()
	{
		CreateTalker(202);
	}

	// 引导条至水牢宝藏线路
	public void Action203()
	{
		// Same flow as Action104, pointed at the second expedition building.
		mTalker.Hide();
		GameObject go = GetRootObject("City/Expedition/BackGround/builds/build1");
		ShowGuideObject(go);
		mModel.AddObserver("OpenMapPopup", OnOpenMapPopup);
	}

	// 点击攻击
	public void Action204()
	{
		Action105();
	}

	// 引导战斗继续
	public void Action205()
	{
		Action106();
	}

	// 关闭战斗结果
	public void Action206()
	{
		CloseBattle(300);
    }

	// 第三场战斗开始
	public void Action300()
	{
		Action100();
	}

	// 第三场战斗开始
	public void Action301()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(301);
	}

	// 显示主界面
	public void Action302()
	{
		// Brings the bottom toggle back, then waits 0.6 seconds before the first equipment dialog.
		CityController.ShowToggle();
		DelayNext(0.6f);
	}

	// 恩，张角居然没装备武器
	public void Action303()
	{
		CreateTalker(303);
	}

	// 显示界面引导到武将
	public void Action304()
	{
		mTalker.Hide();
		// The navigation button is not auto-advancing; the OpenEquip notification moves the guide
		// on after 0.8 seconds.
		ShowNavigation("Generals", false);
		mModel.AddObserver("OpenEquip", OnOpenEquip);
	}

    private void OnOpenEquip(object data)
    {
        mModel.RemoveObserver("OpenEquip", OnOpenEquip);
        DelayNext(0.8f);
    }

	// 点击武器
	public void Action305()
	{
		GameObject go = GetModuleObject("Generals/TabView0/Middle/Equipment/EquipGroup/EquipWeaponItem");
		ShowGuideObject(go);
		// Subscribes ClickRender directly, which behaves the same as ClickNext.
		UIEventListener.Get(go).onClick += ClickRender;
	}

	// 点击第一把武器
	public void Action306()
	{
        // Waits 0.3 seconds before looking up the item in the popup. This lookup runs outside
        // NextAction's try, but a missing item still closes the guide through ShowGuideObject's
        // null check.
        UIDelayCall.Begin(gameObject, 0.3f, delegate()
        {
            GameObject go = GetRootObject("GeneralsItemPopup(Clone)/ScrollView/Layout/ItemItemRender0");
            ShowGuideObject(go);
			UIEventListener.Get(go).onClick += ClickRender;
        });
	}

	// 装备
	public void Action307()
	{
        UIDelayCall.Begin(gameObject, 0.3f, delegate ()
        {
            GameObject go = GetRootObject("GeneralsItemShowView(Clone)/Grid/right/BtnEquipment");
            ShowGuideObject(go);
            // The observer is added inside the delayed callback, so it exists only once the equip
            // button has been found and highlighted.
            mGeneralsModel.AddObserver("requestUpdateItemData", UpdateEquip);
        });
	}

	private void UpdateEquip(object data)
	{
		// Fires when the generals model requests updated item data after equipping.
		mGeneralsModel.RemoveObserver("requestUpdateItemData", UpdateEquip);
		NextAction();
	}

	// 关闭武器选择
	// 关闭悬浮窗
	public void Action308()
	{
		GameObject go = GetRootObject("GeneralsItemPopup(Clone)/close");
		ShowGuideObject(go);
		ClickNext(go);
	}

	// 装备
	public void Action309()
	{
		// Leaves the equipment lesson for the step-400 block immediately, without waiting for
		// input.
		JumpAction(400);
	}

	// 远征打武将
	public void Action400()
	{
		Action100();
	}

	// 打开武将界面
	public void Action401()
	{
		// When Generals is not current, the observer is added before the module is shown, so it is
		// already in place for OpenEquip. When Generals is current, no notification is expected
		// and the step advances at once.
		if (ModuleManager.Current.name != "Generals")
		{
			mModel.AddObserver("OpenEquip", OnOpenEquip);
			ModuleManager.Show("Generals", false);
		}
		else
		{
			NextAction();
		}
	}

	// 引导选择可选武将
	public void Action402()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(402);
	}

	// 点击一键装备
	public void Action403()
	{
		mTalker.Hide();
		// The one-click equip button; the model's AutoPutOn notification advances after 0.3
		// seconds.
		GameObject go = GetModuleObject("Generals/TabView0/Middle/BtnGroup/Btn_anto");
		ShowGuideObject(go);
		mGeneralsModel.AddObserver("AutoPutOn", OnAutoPuton);
	}

	public void OnAutoPuton(object data)
	{
		mGeneralsModel.RemoveObserver("AutoPutOn", OnAutoPuton);
		DelayNext(0.3f);
	}

	// 提示关闭武将
	// 关闭窗口
	public void Action404()
	{
		CloseGeneral(500);
	}

	private void CloseGeneral(int next = 0)
	{
		// Highlights the Generals window's close button. As in CloseBattle, a positive next
		// replaces the successor, and the click advances to it.
		GameObject go = GetModuleObject("Generals/Window/Canvas/btnClose");
		ShowCloseButton(go);
		if (next > 0)
		{
			mModel.Step = next;
		}
		ClickNext(go);
	}

	// 第四场战斗开始
	public void Action500()
	{
		Action100();
	}

	// 第四场战斗开始
	public void Action501()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(501);
	}

	// 引导条至水牢宝藏线路
	public void Action502()
	{
		mTalker.Hide();
		GameObject go = GetRootObject("City/Expedition/BackGround/builds/build2");
		ShowGuideObject(go);
		mModel.AddObserver("OpenMapPopup", OnOpenMapPopup);
	}

	// 点击攻击
	public void Action503()
	{
		Action105();
	}

	// 引导战斗继续
	public void Action504()
	{
		Action106();
	}

	// 关闭战斗结果
	public void Action505()
	{
		CloseBattle(506);
	}

	// 第四场战斗结束
	public void Action506()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(506);
	}

	// 点击首页
	public void Action507()
	{
		mTalker.Hide();
        // The only navigation highlight in this sequence drawn in ring style; the OpenHome
        // notification advances it.
        ShowNavigation("Home", false, true);
		mModel.AddObserver("OpenHome", OnOpenHome);
	}

	private void OnOpenHome(object data)
	{
		mModel.RemoveObserver("OpenHome", OnOpenHome);
		NextAction();
	}

	// 引导条至名字区
	public void Action508()
	{
		// Jumps straight to the renaming block at 700.
		JumpAction(700);
	}

	// 引导条至名字区
	public void Action700()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(700);
	}

	// 点击玩家名字
	public void Action701()
	{
		mTalker.Hide();
		// Opens the rename popup directly; the city model's ChangeName notification ends the step.
		ChangeNamePopup.Show(false);
		mCityModel.AddObserver("ChangeName", OnChangeName);
	}

	private void OnChangeName(object data)
	{
		mCityModel.RemoveObserver("ChangeName", OnChangeName);
		NextAction();
	}

	// 恭喜完成第一阶段新手引导，想更快升级玩家可点击任务按钮领取更多奖励
	public void Action702()
	{
		JumpAction(800);
	}

	// 引导预计奖励
	public void Action800()
	{
		CreateTalker(800);
	}

	// 引导任务按钮
	public void Action801()
	{
		CreateTalker(801);
	}

    // 引导条至任务按钮
    public void Action802()
    {
        mTalker.Hide();
        ShowNavigation("Task", false);
        // The task-list navigation; once the Task module reports OpenTask, the guide waits 0.5
        // seconds before Action803. Action1001 and Action1702 reuse this.
        mModel.AddObserver("OpenTask", OnOpenTask);
    }

    private void OnOpenTask(object data)
    {
        mModel.RemoveObserver("OpenTask", OnOpenTask);
        DelayNext(0.5f);
    }

    // 点击预计奖励前往领取
    public void Action803()
    {
        mArrow.Hide();
        mOverlay.Hide();
        CreateTalker(803);
    }

    // 引导条至任务按钮
    public void Action804()
    {
        // 如果不能领取, 直接跳转到下一步
        mTalker.Hide();
        GameObject go = GetModuleObject("Task/ScrollView/ListContent/TaskItemRenderer0/Finish");
        // When the first task has no Finish button there is no reward to claim, so the step is
        // skipped without waiting for GetReward.
        if (go == null)
        {
            NextAction();
            return;
        }
        // A fixed rect in the guide's local space, not measured from the Finish object; it assumes
        // the list layout puts that button there.
        ShowRectObject(new Rect(346, 145, 160, 100));
        mTaskModel.AddObserver("GetReward", OnFinishTask);
    }

    private void OnFinishTask(object data)
    {
        mTaskModel.RemoveObserver("GetReward", OnFinishTask);
        NextAction();
    }

    // 跳转
    public void Action805()
    {
        // Moves on to the step-900 block immediately.
        JumpAction(900);
    }

    // 引导条至任务按钮
    public void Action900()
    {
        mArrow.Hide();
        mOverlay.Hide();
        CreateTalker(900, 0.5f);
    }

    // 引导条至任务按钮
    public void Action901()
    {
        mTalker.Hide();
        // Inside the Task module, a fixed rect is highlighted over the second task's area.
        // Otherwise the Town window is opened directly. Either way the OpenTown notification
        // advances.
        if (ModuleManager.Current.name == "Task")
        {
            GameObject go = GetModuleObject("Task/ScrollView/ListContent/TaskItemRenderer1/Go");
            ShowRectObject(new Rect(346, -17.7f, 160, 70));
        }
        else
        {
            Window.Show("Town", 0);
        }
        mModel.AddObserver("OpenTown", OnOpenTown);
    }

    private void OnOpenTown(object data)
    {
        mModel.RemoveObserver("OpenTown", OnOpenTown);
        NextAction();
    }

    public void Action902()
    {
        mArrow.Hide();
        mOverlay.Hide();
        CreateTalker(902, 0.5f);
    }
    /// <summary>
    /// Kept in fields because the upgrade callbacks below need the button and the Town building id
    /// after Action903 returns.
    /// </summary>
    UIButton btnUpGrade;
    int townId;
    public void Action903()
    {
        mTalker.Hide();
        // Throws if the upgrade button is missing, which NextAction's catch turns into closing the
        // guide.
        btnUpGrade = GetModuleObject("Town/TabView0/Build/btnUpGrade").GetComponent<UIButton>();
        ShowGuideObject(btnUpGrade.gameObject);
        townId = mCityModel.GetXmlByName("Town").id;
        mCityModel.AddObserver("GetBuildInfo", OnUpgradeTown);
        mCityModel.AddObserver("GetBuildInfoError", OnUpgradeTownError);
    }

    private void OnUpgradeTown(object data)
    {
        // The button stays disabled while the upgrade is pending. At town level 1, the handler
        // requests the upgrade with townId and stays subscribed for the next GetBuildInfo. Once
        // that reports level 2 or more, both observers are removed, the button is re-enabled and
        // the guide advances.
        btnUpGrade.isEnabled = false;
        if (mCityModel.townLevel > 1)
        {
            mCityModel.RemoveObserver("GetBuildInfo", OnUpgradeTown);
            mCityModel.RemoveObserver("GetBuildInfoError", OnUpgradeTownError);
            btnUpGrade.isEnabled = true;
            NextAction();
        }
        else
        {
            mCityModel.RequsetUpGradeBuilding(townId, 0);
        }
    }

    private void OnUpgradeTownError(object data)
    {
        // On an error the guide does not retry: it cleans up both subscriptions, re-enables the
        // button and moves on anyway.
        mCityModel.RemoveObserver("GetBuildInfoError", OnUpgradeTownError);
        mCityModel.RemoveObserver("GetBuildInfo", OnUpgradeTown);
        btnUpGrade.isEnabled = true;
        NextAction();
    }

    public void Action904()
    {
        GameObject go = GetModuleObject("Town/Window/Canvas/btnClose");
        ShowCloseButton(go);
        // Step is set to 1000 before the close click, so closing the Town window starts the next
        // block.
        mModel.Step = 1000;
        ClickNext(go);
    }

    // 新手任务2
    public void Action1000()
    {
        mArrow.Hide();
        mOverlay.Hide();
        CreateTalker(1000);
    }

    public void Action1001()
    {
        // Reuses the task-navigation step; its OpenTask handler then runs Action1002 after 0.5
        // seconds.
        Action802();
    }

    // 点击领取任务奖励
    public void Action1002()
    {
        // Waits 0.3 seconds so the task list is in place before the Finish button is looked up;
        // the rest matches Action804.
        UIDelayCall.Begin(gameObject, 0.3f, delegate()
        {
            mTalker.Hide();
            GameObject go = GetModuleObject("Task/ScrollView/ListContent/TaskItemRenderer0/Finish");
            if (go == null)
            {
                NextAction();
                return;
            }
            ShowRectObject(new Rect(346, 145, 160, 100));
            mTaskModel.AddObserver("GetReward", OnFinishTask);
        });
    }

    public void Action1003()
    {
        GameObject go = GetModuleObject("Task/Window/Canvas/btnClose");
        ShowCloseButton(go);
        // Closing the Task window leads to the step-1100 block.
        mModel.Step = 1100;
        ClickNext(go);
    }

    public void Action1100()
    {
        mArrow.Hide();
        mOverlay.Hide();
        CreateTalker(1100);
    }

    // 点击酒馆
    public void Action1101()
    {
        mTalker.Hide();
        // Shows the Tavern module directly rather than via a highlighted button; OpenMine advances
        // 0.3 seconds later.
        ModuleManager.Show("Tavern", false);
        mModel.AddObserver("OpenMine", OnOpenMine);
    }

    // 点击酒馆
    private void OnOpenMine(object data)
    {
        mModel.RemoveObserver("OpenMine", OnOpenMine);
        DelayNext();
    }

    // 引导镰刀图标
    public void Action1102()
    {
        mArrow.Hide();
        mOverlay.Hide();
        CreateTalker(1102);
    }

    // 点击开启金枪
    public void Action1103()
    {
        mTalker.Hide();
        GameObject go = GetModuleObject("Tavern/TabView0/Type2/BtnGold");
        // Only the position is taken from the button's bounds; the size is forced to 160×80.
        Rect rect = CalculateBounds(go.transform);
        rect.width = 160;
        rect.height = 80;
        mOverlay.Show(rect);
        mArrow.Show(rect);
        // Activation_crystal from the tavern model marks the activation as done.
        mTavernModel.AddObserver("Activation_crystal", OnActiveGold);
    }

    // 开启金枪
    private void OnActiveGold(object data)
    {
        mTavernModel.RemoveObserver("Activation_crystal", OnActiveGold);
        NextAction();
    }

    // 跳转下个引导
    public void Action1104()
    {
        JumpAction(1200);
    }

    // 告知玩家收益是每小时
    public void Action1200()
    {
        mArrow.Hide();
        mOverlay.Hide();
        CreateTalker(1200);
    }

    // 跳转下个引导
    public void Action1201()
    {
        // Reopens the Tavern through Action1101 only when it is not current, so repeated visits
        // share one path. Action1301 and Action1400 call this.
        if (ModuleManager.Current.name != "Tavern")
        {
            Action1101();
        }
        else
        {
            NextAction();
        }
    }

    // 告知玩家收益是每小时
    public void Action1202()
    {
        // Repeats the activation highlight from Action1103.
        Action1103();
    }

    // 跳转下个引导
    public void Action1203()
    {
        JumpAction(1300);
    }

	// 引导镰刀图标
	public void Action1300()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(1300);
	}

	// 跳转下个引导
	public void Action1301()
	{
		Action1201();
	}

	// 点击收获
	public void Action1302()
	{
		mTalker.Hide();
		GameObject go = GetModuleObject("Tavern/TabView0/Type2/BtnHarvest");
		ShowGuideObject(go);
		// Waits for the tavern model's Update_crystal_view notification after harvesting.
		mTavernModel.AddObserver("Update_crystal_view", GetMine);
	}

	// 收获完成
	private void GetMine(object data)
	{
		mTavernModel.RemoveObserver("Update_crystal_view", GetMine);
		NextAction();
	}

	// 引导镰刀图标
	public void Action1303()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(1303);
	}

	// 跳转下个引导
	public void Action1304()
	{
		JumpAction(1400);
	}

	// 武将招募
	public void Action1400()
	{
		mTalker.Hide();
		// Hides the dialog left by Action1303, then reuses the open-Tavern check.
		Action1201();
	}

	// 点击装备招募
	public void Action1401()
	{
		GameObject go = GetModuleObject("Tavern/Window/ScrollView/ListContent/TabItemRender1");
		// Dragging is disabled on the second tab while it is highlighted; ClickRender is not
		// attached here, and the OpenEnlist notification advances instead.
		go.GetComponent<UIDragScrollView>().enabled = false;
		ShowGuideObject(go);
		mModel.AddObserver("OpenEnlist", OnOpenEnlist);
	}

	// 打开招募
	private void OnOpenEnlist(object data)
    {
		mModel.RemoveObserver("OpenEnlist", OnOpenEnlist);
		DelayNext(0.3f);
    }

	// 跳转下个引导
	public void Action1402()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(1402);
	}

	// 引导一次招募
	public void Action1403()
	{
		mTalker.Hide();
		// The summon list is frozen so it cannot scroll away from the highlighted first item.
		// Action1404 unfreezes it, which requires this step to have run first, since it fills the
		// list field.
		list = GetModuleObject("Tavern/TabView1/EquipmentPanel/ScrollView").GetComponent<UIScrollView>();
        list.enabled = false;
        GameObject go = GetModuleObject("Tavern/TabView1/EquipmentPanel/ScrollView/ListContent/TavernSummonItemRenderer0");
        ShowGuideObject(go);
        UIEventListener.Get(go).onClick += ClickRender;
    }
	/// <summary>
	/// Set by Action1403 and re-enabled by Action1404.
	/// </summary>
	UIScrollView list;
	// 引导一次招募
	public void Action1404()
	{
		GameObject go = GetModuleObject("Tavern/TabView1/up");
		ShowGuideObject(go);
        // The tavern model's HeroController notification ends the summon step.
        mTavernModel.AddObserver("HeroController", OnEnlist);
        list.enabled = true;
    }
    private void OnEnlist(object data)
    {
        mTavernModel.RemoveObserver("HeroController", OnEnlist);
        NextAction();
    }

	// 跳转下个引导
	public void Action1405()
	{
		GameObject go = GetModuleObject("Tavern/Window/Canvas/btnClose");
		ShowCloseButton(go);
		// Closing the Tavern window leads to the step-1500 block.
		mModel.Step = 1500;
		ClickNext(go);
	}

	// 领取
	public void Action1500()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(1500);
	}

	// 跳转下个引导
	public void Action1501()
	{
		CreateTalker(1501);
	}

    // 点击武将图标
    public void Action1502()
    {
        mTalker.Hide();
        // The Generals navigation button without auto-advance; OpenGenerals moves on after 0.3
        // seconds. Actions 6301 and 6501 reuse this handler.
        ShowNavigation("Generals", false);
        mModel.AddObserver("OpenGenerals", OnOpenGenerals);
    }

    // 打开武将
    private void OnOpenGenerals(object data)
    {
        mModel.RemoveObserver("OpenGenerals", OnOpenGenerals);
        DelayNext(0.3f);
    }

	// 选择武将阵法
	public void Action1503()
	{
		// Scrolls the current module's tab list to index 2 and waits 0.6 seconds before that tab
		// is highlighted.
		ModuleManager.Current.GetComponent<Window>().ScrollSelect(2);
		DelayNext(0.6f);
	}

	public void Action1504()
	{
		GameObject go = GetModuleObject("Generals/Window/ScrollView/ListContent/TabItemRender2");
		go.GetComponent<UIDragScrollView>().enabled = false;
		ShowGuideObject(go);
		// OpenFrame, posted when the formation tab opens, advances the guide; Action6503 reuses
		// it.
		mModel.AddObserver("OpenFrame", OnOpenFrame);
	}

	// 打开阵法
	private void OnOpenFrame(object data)
    {
		mModel.RemoveObserver("OpenFrame", OnOpenFrame);
		NextAction();
    }

	// 武将阵法招募
	public void Action1505()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(1505);
	}

	// 武将阵法提示
	public void Action1506()
	{
		mTalker.Hide();
		GameObject go = GetModuleObject("Generals/TabView2/heroDecs/ZhenFaView/Grid/Cell2/GeneralsDesignCardItemRenderer(Clone)");
		// If a card already occupies Cell2, the drag demonstration is skipped.
		if (go != null)
		{
			NextAction();
		}
		else
		{
			// Clones the second hero head as a visual under the Hand object, placed at (-30, 50)
			// with unit scale, and masks a 170×350 strip starting at (0, 70).
			GameObject drag = GameObject.Instantiate<GameObject>(GetModuleObject("Generals/TabView2/HeadPanel/ScrollView/ListContent/GeneralHeadItemRenderer1/HeroItemRender"));
			drag.transform.parent = mHand.transform;
			drag.transform.localScale = Vector3.one;
			drag.transform.localPosition = new Vector3(-30, 50);
			mHand.SetActive(true);
			mOverlay.Show(new Rect(0, 70, 170, 350));
			// Cell5's colliders are disabled until the frame updates, so nothing can interact with
			// that cell during the demonstration.
			cell5 = GetModuleObject("Generals/TabView2/heroDecs/ZhenFaView/Grid/Cell5").GetComponent<BoxCollider>();
            cellBox5 = GetModuleObject("Generals/TabView2/heroDecs/ZhenFaView/Grid/Cell5/GeneralsDesignCardItemRenderer(Clone)").GetComponent<BoxCollider>();
			cell5.enabled = false;
			cellBox5.enabled = false;
			mGeneralsModel.AddObserver("UpdateFrame", OnUpdateFrame);
		}
	}

	private void OnUpdateFrame(object data)
	{
		// Hides the hand and restores both Cell5 colliders before advancing.
		mGeneralsModel.RemoveObserver("UpdateFrame", OnUpdateFrame);
		mHand.SetActive(false);
		cell5.enabled = true;
        cellBox5.enabled = true;
        NextAction();
	}
	/// <summary>
	/// Set by Action1506 and re-enabled by OnUpdateFrame.
	/// </summary>
	BoxCollider cell5;
    BoxCollider cellBox5;
	// 任务打
	public void Action1507()
	{
		mArrow.Hide();
		mOverlay.Hide();
		// Step is set before the dialog opens, so clicking it continues at Action1600 rather than
		// Action1508.
		mModel.Step = 1600;
		CreateTalker(1507);
	}

	// 武将
	public void Action1600()
	{
		// Reuses the open-Generals check from Action401.
		Action401();
	}

	// 训练提示
	public void Action1601()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(1601);
	}

	// 武将训练
	public void Action1602()
	{
		mTalker.Hide();
		GameObject go = GetModuleObject("Generals/Window/ScrollView/ListContent/TabItemRender1");
		go.GetComponent<UIDragScrollView>().enabled = false;
		ShowGuideObject(go);
		// The OpenTraning notification, posted when the training tab opens, advances the guide.
		mModel.AddObserver("OpenTraning", OnGetTraning);
	}

	private void OnGetTraning(object data)
	{
		mModel.RemoveObserver("OpenTraning", OnGetTraning);
		NextAction();
	}

	// 武将训练提示
	public void Action1603()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(1603);
	}

	// 训练
	public void Action1604()
	{
		mTalker.Hide();
		GameObject go = GetModuleObject("Generals/TabView1/ScrollView/ListContent/GeneralsTraningItemRenderer0/null/heroBg");
		// When the first training slot has no empty hero background, the hero selection and
		// training steps are skipped, going straight to closing the Generals window.
		if (go == null)
		{
			JumpAction(1608);
			return;
		}
		ShowGuideObject(go);
		UIEventListener.Get(go).onClick += ClickRender;
	}

	// 选择武将
	public void Action1605()
	{
		DelayNext(0.3f);
	}

	// 选择武将
	public void Action1606()
	{
		GameObject go = GetRootObject("GeneralsTraningHeroPopup(Clone)/ScrollView/Layout/GeneralHeadItemRenderer0");
		ShowGuideObject(go);
		UIEventListener.Get(go).onClick += ClickRender;
	}

	public void Action1607()
	{
		GameObject go = GetRootObject("GeneralsTraningTypePopup(Clone)/Btn_type1");
		ShowGuideObject(go);
		// The generals model's TranningSucusee notification marks the training as started.
		mGeneralsModel.AddObserver("TranningSucusee", OnTranning);
	}

	private void OnTranning(object data)
	{
		mGeneralsModel.RemoveObserver("TranningSucusee", OnTranning);
		NextAction();
	}

	// 关闭武将
	public void Action1608()
	{
		// Closing the Generals window leads to the step-1700 block.
		CloseGeneral(1700);
    }

	// 任务完后打开任务领取任务
	public void Action1700()
	{
		DelayNext(0.3f);
	}

	public void Action1701()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(1701);
	}

	// 点击任务按钮
	public void Action1702()
	{
		mTalker.Hide();
		ShowNavigation("Task", false);
		mModel.AddObserver("OpenTask", OnOpenTask);
	}

	// 引导条至任务按钮
	public void Action1703()
	{
		// 如果不能领取, 直接跳转到下一步
		GameObject go = GetModuleObject("Task/ScrollView/ListContent/TaskItemRenderer0/Finish");
		// Same reward check as Action804: with no Finish button the step is skipped.
		if (go == null)
		{
			NextAction();
			return;
		}
		ShowRectObject(new Rect(346, 145, 160, 100));
		mTaskModel.AddObserver("GetReward", OnFinishTask);
	}

	public void Action1704()
	{
		GameObject go = GetModuleObject("Task/Window/Canvas/btnClose");
		ShowCloseButton(go);
		// Closing the Task window leads to the step-1800 block.
		mModel.Step = 1800;
		ClickNext(go);
	}

	// 远征提示
	public void Action1800()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(1800);
	}

	// 远征提示
	public void Action1801()
	{
		mTalker.Hide();
		ShowNavigation("Expedition", false);
		// Reuses the expedition map handler, which runs Action1802 0.3 seconds after the map
		// opens.
		mExpeditionModel.AddObserver("openMap", OnOpenMap);
	}

	public void Action1802()
	{
		mTalker.Hide();
		GameObject go = GetRootObject("City/Expedition/BackGround/builds/build3");
		ShowGuideObject(go);
		mModel.AddObserver("OpenMapPopup", OnOpenMapPopup);
	}

	// 点击攻击
	public void Action1803()
	{
		Action105();
	}

	// 引导战斗继续
	public void Action1804()
	{
		Action106();
	}

	// 关闭战斗结果
	public void Action1805()
	{
		CloseBattle(1900);
	}

	// 远征打武将提示
	public void Action1900()
	{
		Action100();
	}

	// 远征打武将提示
	public void Action1901()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(1901);
	}

	// 铁匠铺提示
	public void Action1902()
	{
		CreateTalker(1902);
	}

	// 引导开启铁匠铺
	public void Action1903()
	{
		mTalker.Hide();
		// Reuses the ring-style Home navigation; its OpenHome handler runs Action1904, which jumps
		// to 2000, and that jumps on to 2100.
		Action507();
	}

	// 提示玩家点击装备精炼，跳转铁匠铺
	public void Action1904()
	{
		JumpAction(2000);
    }

    public void Action2000()
    {
        JumpAction(2100);
    }

	// 铁匠铺打开问题
	public void Action2100()
	{
		// The full-screen overlay is shown during the 0.3-second wait and removed by the next
		// step.
		mFullOver.SetActive(true);
		DelayNext(0.3f);
    }

	public void Action2101()
	{
		mFullOver.SetActive(false);
		ShowBuild("Smithy");
	}

	// 宝石精炼铺打开问题
	public void Action2102()
	{
		mFullOver.SetActive(true);
		DelayNext(0.3f);
	}

	public void Action2103()
	{
		mFullOver.SetActive(false);
		// The menu is not auto-advancing here; the OpenSmithy notification advances 0.6 seconds
		// later.
		ShowMenu("Smithy", 1, false);
		mModel.AddObserver("OpenSmithy", OnOpenSmithy);
	}

	private void OnOpenSmithy(object data)
	{
		mModel.RemoveObserver("OpenSmithy", OnOpenSmithy);
		DelayNext(0.6f);
	}

	// 装备精炼显示问题
	public void Action2104()
	{
		mTalker.Hide();
		GameObject go = GetModuleObject("Smithy/Window/ScrollView/ListContent/TabItemRender1");
		go.GetComponent<UIDragScrollView>().enabled = false;
		// The tab's drag is disabled and a fixed rect highlights it; OpenSmithy advances again
		// after 0.6 seconds.
		ShowRectObject(new Rect(-375, -192, 168, 172));
		mModel.AddObserver("OpenSmithy", OnOpenSmithy);
	}

	// 铁匠铺2
	public void Action2105()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(2105);
	}

	public void Action2106()
	{
		mTalker.Hide();
		GameObject go = GetModuleObject("Smithy/TabView1/ScrollView/ListContent/SmithyItemEquipmentRender0");
		ShowGuideObject(go);
		ClickNext(go);
	}

	// 铁匠铺3
	public void Action2107()
	{
		GameObject go = GetModuleObject("Smithy/TabView1/Button");
		ShowGuideObject(go);
		// The smithy model's strengSueecss notification ends the refine step.
		mSmithyModel.AddObserver("strengSueecss", OnStrengSuccess);
	}

	private void OnStrengSuccess(object data)
	{
		mSmithyModel.RemoveObserver("strengSueecss", OnStrengSuccess);
		NextAction();
	}

	// 铁匠铺4
	public void Action2108()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(2108);
	}

	// 铁匠铺5
	public void Action2109()
	{
		mTalker.Hide();
		GameObject go = GetModuleObject("Smithy/Window/Canvas/btnClose");
		ShowGuideObject(go);
		// Closing the Smithy window leads to the step-2200 block.
		mModel.Step = 2200;
		ClickNext(go);
	}

	public void Action2200()
	{
		CityController.ShowToggle();
		DelayNext(0.5f);
	}

	// 2-7 铁匠提示
	public void Action2201()
	{
		// Reuses the expedition navigation and the build3 highlight. The battle then repeats
		// through Action105 and Action106.
		Action1801();
	}

	public void Action2202()
	{
		Action1802();
	}

	/// <summary>
	/// 战斗
	/// </summary>
	public void Action2203()
	{
		Action105();
	}

	/// <summary>
	/// 战斗
	/// </summary>
	public void Action2204()
	{
		Action106();
	}

	/// <summary>
	/// 关闭结算
	/// </summary>
	public void Action2205()
	{
		CloseBattle(2206);
	}

	/// <summary>
	/// 铁匠铺点击攻击
	/// </summary>
	public void Action2206()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(2206);
		// Sets the user's step point on the shared GlobalModel to 22 while the final dialog is
		// shown.
		mGlobalModel.User.step_point = 22;
	}

	/// <summary>
	/// 执行到这里就不再执行新手
	/// </summary>
	public void Action2207()
	{
		mTalker.Hide();
        // The last tutorial step here: after one second, control returns to the guide model.
        DelayExecute(1);
	}

	// 铁匠铺 新手( 主城的 )
	// 铁匠铺 显示主城
	public void Action5000()
	{
		// Each 5000-and-up block is a separate feature-unlock sequence. It starts with the unlock
		// dialog from ShowOpen and, in most blocks, ends with DelayExecute.
		ShowHome();
	}

	// 铁匠铺 引导铁匠铺
	public void Action5001()
	{
		mTalker.Hide();
		BuildingValue build = HomeController.GetBuildByName("Smithy").data as BuildingValue;
		// The Smithy walk-through runs only for a built Smithy (level above zero); otherwise
		// control returns to the guide model after one second.
		if (build != null
			&& build.clv > 0)
		{
			ShowBuild("Smithy");
		}
		else
		{
			DelayExecute(1);
		}
	}

	// 铁匠铺 打开铁匠铺
	public void Action5002()
	{
		mFullOver.SetActive(true);
		DelayNext(0.6f);
	}

	// 铁匠铺 指示装备精炼
	public void Action5003()
	{
		mFullOver.SetActive(false);
		// An auto-advancing menu highlight, so clicking menu1 moves to the dialog.
		ShowMenu("Smithy", 1);
	}

	// 铁匠铺 
	public void Action5004()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(5004);
	}

	// 铁匠铺 
	public void Action5005()
	{
		DelayNext(0.6f);
	}

	// 铁匠铺 
	public void Action5006()
	{
		mTalker.Hide();
		mFullOver.SetActive(true);
		// The full-screen overlay stays on while the Smithy tab list scrolls to index 2, and
		// Action5007 removes it before highlighting that tab.
		ModuleManager.Current.GetComponent<Window>().ScrollSelect(2);
		DelayNext(0.6f);
	}

	// 铁匠铺 显示铁匠铺同时引导后续操作
	public void Action5007()
	{
		mFullOver.SetActive(false);
		ShowWindowTab("Smithy", 2);
	}

	//判断是否装备精炼
	public void Action5008()
	{
		mArrow.Hide();
		mOverlay.Hide();
		DelayExecute(1);
	}

	// 酒馆 新手( 主城的 )
	// 酒馆 显示主城
	public void Action5100()
	{
		ShowHome();
	}

	// 酒馆 引导酒馆
	public void Action5101()
	{
		mTalker.Hide();
		// Same pattern as the Smithy block, for the Meeting building.
		ShowBuild("Meeting");
	}

	// 酒馆 
	public void Action5102()
	{
		mFullOver.SetActive(true);
		DelayNext(0.6f);
	}

	// 酒馆 显示上拉
	public void Action5103()
	{
		mFullOver.SetActive(false);
		ShowMenu("Meeting", 0);
	}

	// 酒馆 
	public void Action5104()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(5104);
	}

	// 酒馆 指示酒馆
	public void Action5105()
	{
		mTalker.Hide();
		// A second menu click, menu1, after the dialog; its click advances to the one-second
		// full-screen wait.
		ShowMenu("Meeting", 1);
	}

	// 酒馆 指示酒馆
	public void Action5106()
	{
		mFullOver.SetActive(true);
		DelayNext(1);
	}

	// 酒馆 
	public void Action5107()
	{
		mFullOver.SetActive(false);
		ShowWindowTab("Meeting", 1);
	}

	// 酒馆 判断进入战斗
	public void Action5108()
	{
		mArrow.Hide();
		mOverlay.Hide();
		DelayExecute(1);
    }
    
	// 祠堂 新手( 主城的 )
	// 祠堂 显示主城
	public void Action5200()
	{
		ShowHome();
	}

	// 祠堂 引导祠堂
	public void Action5201()
	{
		mTalker.Hide();
		ShowBuild("House1");
	}

	// 祠堂
	public void Action5202()
	{
		mFullOver.SetActive(true);
		DelayNext(0.6f);
	}

	// 祠堂 显示上拉
	public void Action5203()
	{
		mFullOver.SetActive(false);
		ShowMenu("House1", 0);
	}

	// 祠堂 
	public void Action5204()
	{
        mArrow.Hide();
        mOverlay.Hide();
        CreateTalker(5204);
	}

	// 祠堂 判断进入战斗
	public void Action5205()
	{
		mTalker.Hide();
        DelayExecute(1);
    }

	// 农田 新手( 主城的 )
	// 农田 显示主城
	public void Action5300()
	{
		ShowHome();
	}

	// 农田 引导农田
	public void Action5301()
	{
		mTalker.Hide();
		ShowBuild("Farm");
	}

	// 农田 
	public void Action5302()
	{
		mFullOver.SetActive(true);
		DelayNext(0.6f);
	}

	// 农田 显示上拉
	public void Action5303()
	{
		mFullOver.SetActive(false);
		ShowMenu("Farm", 0);
	}

	// 农田 
	public void Action5304()
	{
		mArrow.Hide();
		mOverlay.Hide();
        CreateTalker(5304);
	}

	// 农田 判断进入战斗
	public void Action5305()
	{
		mTalker.Hide();
        DelayExecute(1);
	}

	// 练兵场 新手( 主城的 )
	// 练兵场 显示主城
	public void Action5400()
	{
		ShowHome();
	}

	// 练兵场 引导练兵场
	public void Action5401()
	{
		mTalker.Hide();
		ShowBuild("Training");
	}

	// 练兵场
	public void Action5402()
	{
		mFullOver.SetActive(true);
		DelayNext(0.6f);
	}

	// 练兵场 显示上拉
	public void Action5403()
	{
		mFullOver.SetActive(false);
		ShowMenu("Training", 0);
	}

	// 练兵场 
	public void Action5404()
	{
        mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(5404);
	}

	// 练兵场 判断进入战斗
	public void Action5405()
	{
		mTalker.Hide();
        DelayExecute(1);
	}

	// 矿洞 新手( 主城的 )
	// 矿洞 显示矿洞
	public void Action5500()
	{
		ShowOpen();
        // The toggle is refreshed before it is shown, so its buttons reflect the newly unlocked
        // feature before the Mine button is looked up.
        CityController.RefreshToggle();
        CityController.ShowToggle();
		ModuleManager.Show("Home", false);
	}

	// 矿洞 
	public void Action5501()
	{
		mTalker.Hide();
		// Auto-advancing navigation: the first click on the Mine button hides the highlight and
		// moves to the dialog.
		ShowNavigation("Mine", true);
	}

	// 矿洞 
	public void Action5502()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(5502);
	}

	// 矿洞 判断进入战斗
	public void Action5503()
	{
		mTalker.Hide();
		DelayExecute(1);
	}

	// 日常 新手( 主城的 )
	// 日常 显示主城
	public void Action5600()
	{
		ShowOpen();
		ModuleManager.Show("Home", false);
        CityController.ShowToggle();
    }

	/// <summary>
	/// 日常
	/// </summary>
	public void Action5601()
	{
		mTalker.Hide();
		// Daily navigation uses the default isAuto, so its first click advances the guide.
		ShowNavigation("Daily");
    }

	/// <summary>
	/// 日常
	/// </summary>
	public void Action5602()
	{
		mFullOver.SetActive(true);
		DelayNext(0.6f);
    }

	/// <summary>
	/// 日常
	/// </summary>
	public void Action5603()
	{
		mFullOver.SetActive(false);
		// The first Daily list entry; the 5700 and 6100 blocks use entries 1 and 2, and the 6400
		// block uses entry 3.
		GameObject go = GetModuleObject("Daily/View/ScrollView/ListContent/DailyItemRender0");
		ShowGuideObject(go);
		ClickNext(go);
    }

	/// <summary>
	/// 日常
	/// </summary>
	public void Action5604()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(5604);
	}

	/// <summary>
	/// 判断进入战斗
	/// </summary>
	public void Action5605()
	{
		mTalker.Hide();
		DelayExecute(1);
	}

	// 城战 新手( 主城的 )
	// 城战 显示主城
	public void Action5700()
	{
		ShowOpen();
		ModuleManager.Show("Home", false);
        CityController.ShowToggle();
    }

	/// <summary>
	/// 城战
	/// </summary>
	public void Action5701()
	{
		mTalker.Hide();
		ShowNavigation("Daily");
    }

	/// <summary>
	/// 城战
	/// </summary>
	public void Action5702()
	{
		mFullOver.SetActive(true);
		DelayNext(0.8f);
    }

	/// <summary>
	/// 城战
	/// </summary>
	public void Action5703()
	{
		mFullOver.SetActive(false);
		GameObject go = GetModuleObject("Daily/View/ScrollView/ListContent/DailyItemRender1");
		ShowGuideObject(go);
		ClickNext(go);
    }

	/// <summary>
	/// 城战
	/// </summary>
	public void Action5704()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(5704);
	}

	/// <summary>
	/// 判断进入战斗
	/// </summary>
	public void Action5705()
	{
		mTalker.Hide();
		DelayExecute(1);
	}

	// 家族 新手
	// 家族 显示主城
	public void Action5800()
	{
		ShowOpen();
		ModuleManager.Show("Home", false);
	}

	// 家族 
	public void Action5801()
	{
		mTalker.Hide();
		// Scrolls the map to the Family building and highlights it. The map's drag handler is left
		// in place, unlike ShowBuild.
		HomeController.MoveToBuild("Family");
		GameObject go = GetRootObject("City/Home/BuildScalePanel/BuildTransform/Family");
		ShowGuideObject(go);
		ClickNext(go);
	}

	// 家族 
	public void Action5802()
	{
		mFullOver.SetActive(true);
		DelayNext(0.6f);
	}

	// 家族 
	public void Action5803()
	{
		mFullOver.SetActive(false);
		ShowMenu("Family", 0);
	}

	// 家族 
	public void Action5804()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(5804);
	}

	// 家族 
	public void Action5805()
	{
		mTalker.Hide();
		DelayExecute(1);
	}

	// 街市 新手
	// 街市 显示主城
	public void Action5900()
	{
		ShowOpen();
		ModuleManager.Show("Home", false);
        CityController.RefreshToggle();
        CityController.ShowToggle();
    }

	// 街市 
	public void Action5901()
	{
		DelayNext(0.6f);
	}

	// 街市 
	public void Action5902()
	{
		mTalker.Hide();
		// Auto-advancing World navigation; its click leads straight to the hand-back in
		// Action5903.
		ShowNavigation("World");
	}

	// 街市 
	public void Action5903()
	{
		mArrow.Hide();
		mOverlay.Hide();
		DelayExecute(1);
	}

	// 烽火 新手
	// 烽火 显示主城
	public void Action6000()
	{
		ShowOpen();
		ModuleManager.Show("Home", false);
	}

	// 烽火 
	public void Action6001()
	{
		mTalker.Hide();
		// Same direct building highlight as the Family block, for FanXian.
		HomeController.MoveToBuild("FanXian");
		GameObject go = GetRootObject("City/Home/BuildScalePanel/BuildTransform/FanXian");
		ShowGuideObject(go);
		ClickNext(go);
	}

	// 烽火
	public void Action6002()
	{
		mFullOver.SetActive(true);
		DelayNext(0.6f);
	}

	// 烽火 
	public void Action6003()
	{
		mFullOver.SetActive(false);
		ShowMenu("FanXian", 0);
	}

	// 烽火 
	public void Action6004()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(6004);
	}

	// 烽火 
	public void Action6005()
	{
		mTalker.Hide();
		DelayExecute(1);
	}

	// 悬赏 新手
	// 悬赏 显示主城
	public void Action6100()
	{
		ShowOpen();
		ModuleManager.Show("Home", false);
        CityController.ShowToggle();
    }

	// 悬赏 
	public void Action6101()
	{
		mTalker.Hide();
		ShowNavigation("Daily");
	}

	// 悬赏
	public void Action6102()
	{
		mFullOver.SetActive(true);
		DelayNext(1.0f);
	}

	// 悬赏 
	public void Action6103()
	{
		mFullOver.SetActive(false);
		GameObject go = GetModuleObject("Daily/View/ScrollView/ListContent/DailyItemRender2");
		ShowGuideObject(go);
		ClickNext(go);
	}

	// 悬赏 
	public void Action6104()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(6104);
	}

	// 悬赏 
	public void Action6105()
	{
		mTalker.Hide();
		DelayExecute(1);
	}

	// 練宝 新手
	// 練宝 显示主城
	public void Action6200()
	{
		ShowHome();
	}

	// 練宝 
	public void Action6201()
	{
		mTalker.Hide();
		ShowBuild("Alchemy");
	}

	// 練宝 
	public void Action6202()
	{
		mFullOver.SetActive(true);
		DelayNext(0.6f);
	}

	// 練宝 
	public void Action6203()
	{
		mFullOver.SetActive(false);
		ShowMenu("Alchemy", 0);
	}

	// 練宝 
	public void Action6204()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(6204);
	}

	// 練宝 
	public void Action6205()
	{
		mTalker.Hide();
		DelayExecute(1);
	}

	// 武将 新手
	// 武将 显示主城
	public void Action6300()
	{
		ShowOpen();
		ModuleManager.Show("Home", false);
        CityController.ShowToggle();
    }

	// 武将 
	public void Action6301()
	{
		mTalker.Hide();
		ShowNavigation("Generals", false);
		mModel.AddObserver("OpenGenerals", OnOpenGenerals);
	}

	// 武将 
	public void Action6302()
	{
		mFullOver.SetActive(true);
		GameObject go = GetModuleObject("Generals/Window/ScrollView");
		// Springs the Generals tab list to local position (-375, 880) at strength 20 under the
		// full-screen overlay, then waits 0.6 seconds before tab 1 is highlighted.
		SpringPanel.Begin(go, new Vector3(-375, 880), 20);
		DelayNext(0.6f);
	}

	// 武将 
	public void Action6303()
	{
		mFullOver.SetActive(false);
		GameObject go = GetModuleObject("Generals/Window/ScrollView/ListContent/TabItemRender1");
		go.GetComponent<UIDragScrollView>().enabled = false;
		ShowGuideObject(go);
		ClickNext(go);
	}

	// 武将 
	public void Action6304()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(6304);
	}

	// 武将 
	public void Action6305()
	{
		mTalker.Hide();
		DelayExecute(1);
	}

	// 日常 新手
	// 日常 显示主城
	public void Action6400()
	{
		ShowOpen();
		ModuleManager.Show("Home", false);
        CityController.ShowToggle();
    }

	// 日常 
	public void Action6401()
	{
		mTalker.Hide();
		ShowNavigation("Daily");
	}

	// 日常 
	public void Action6402()
	{
		mFullOver.SetActive(true);
		DelayNext(1.2f);
	}

	// 日常 
	public void Action6403()
	{
		mFullOver.SetActive(false);
		GameObject go = GetModuleObject("Daily/View/ScrollView/ListContent/DailyItemRender3");
		ShowGuideObject(go);
		ClickNext(go);
	}

	// 日常 
	public void Action6404()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(6404);
	}

	// 日常 
	public void Action6405()
	{
		mTalker.Hide();
		DelayExecute(1);
	}

	// 武将阵法 新手
	// 武将阵法 显示主城
	public void Action6500()
	{
		ShowOpen();
		ModuleManager.Show("Home", false);
        CityController.ShowToggle();
    }

	// 武将阵法 
	public void Action6501()
	{
		mTalker.Hide();
		ShowNavigation("Generals", false);
		mModel.AddObserver("OpenGenerals", OnOpenGenerals);
	}

	// 武将阵法 
	public void Action6502()
	{
		mFullOver.SetActive(true);
		ModuleManager.Current.GetComponent<Window>().ScrollSelect(2);
		DelayNext(0.6f);
	}

	// 武将阵法 
	public void Action6503()
	{
		mFullOver.SetActive(false);
		GameObject go = GetModuleObject("Generals/Window/ScrollView/ListContent/TabItemRender2");
		// Unlike Action1504, the tab's drag scroll is left enabled here; the OpenFrame
		// notification advances.
		ShowGuideObject(go);
		mModel.AddObserver("OpenFrame", OnOpenFrame);
	}

	// 武将阵法 
	public void Action6504()
	{
		GameObject go = GetModuleObject("Generals/TabView2/heroDecs/ZhenFaView/FormationBox/JuShi");
		// Highlights the JuShi formation box, and its click leads to the hand-back.
		ShowGuideObject(go);
		ClickNext(go);
	}

	// 武将阵法 
	public void Action6505()
	{
		mArrow.Hide();
		mOverlay.Hide();
		DelayExecute(1);
	}

	// 街道 新手
	// 街道 显示主城
	public void Action6600()
	{
		ShowOpen();
		ModuleManager.Show("Home", false);
	}

	// 街道 
	public void Action6601()
	{
		mTalker.Hide();
		HomeController.MoveToBuild("Market");
		GameObject go = GetRootObject("City/Home/BuildScalePanel/BuildTransform/Market");
		ShowGuideObject(go);
		ClickNext(go);
	}

	// 街道
	public void Action6602()
	{
		mFullOver.SetActive(true);
		DelayNext(0.3f);
	}

	// 街道 
	public void Action6603()
	{
		mFullOver.SetActive(false);
		ShowMenu("Market", 1);
	}

	// 街道 
	public void Action6604()
	{
		mFullOver.SetActive(true);
		DelayNext(0.3f);
	}

	// 街道 
	public void Action6605()
	{
		GameObject go = GetModuleObject("Market/Window/ScrollView");
		// Springs the Market tab list to (-375, 505) at strength 20 so tab 3 can be highlighted
		// next.
		SpringPanel.Begin(go, new Vector3(-375f, 505f), 20);
		DelayNext(0.3f);
	}

	// 街道 
	public void Action6606()
	{
		mFullOver.SetActive(false);
        ShowWindowTab("Market", 3);
	}

	// 街道 
	public void Action6607()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(6607);
	}

	// 街道 
	public void Action6608()
	{
		mTalker.Hide();
		DelayExecute(1);
	}

	// 教场 新手
	// 教场 显示主城
	public void Action6700()
	{
		ShowHome();
	}

	// 教场 
	public void Action6701()
	{
		mTalker.Hide();
		ShowBuild("Camp");
	}

	// 教场
	public void Action6702()
	{
		mFullOver.SetActive(true);
		DelayNext(0.6f);
	}

	// 教场 
	public void Action6703()
	{
		mFullOver.SetActive(false);
		ShowMenu("Camp", 1);
	}

	// 教场 
	public void Action6704()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(6704);
	}

	// 教场 
	public void Action6705()
	{
		DelayNext(0.6f);
	}

	// 教场 
	public void Action6706()
	{
		mTalker.Hide();
        ShowWindowTab("Camp", 1);
	}

	// 教场 
	public void Action6707()
	{
		mArrow.Hide();
		mOverlay.Hide();
		DelayExecute(1);
	}

	// 聚义 新手
	// 聚义 显示主城
	public void Action6800()
	{
		ShowHome();
	}

	// 聚义 
	public void Action6801()
	{
		mTalker.Hide();
        BuildingValue build = HomeController.GetBuildByName("Meeting").data as BuildingValue;
        // Like Action5001: a Meeting building at level 0 or missing skips to the hand-back.
        if (build != null
            && build.clv > 0)
        {
            ShowBuild("Meeting");
        }
        else
        {
            DelayExecute(1);
        }
	}

	// 聚义 
	public void Action6802()
	{
		DelayNext(0.3f);
	}

	// 聚义 
	public void Action6803()
	{
		ShowMenu("Meeting", 1);
	}

	// 聚义 
	public void Action6804()
	{
		mFullOver.SetActive(true);
		DelayNext(0.3f);
	}

	// 聚义 
	public void Action6805()
	{
		// Scrolls the Meeting window's tab list to index 2 while the full-screen overlay from
		// Action6804 is still up.
		ModuleManager.Current.GetComponent<Window>().ScrollSelect(2);
		DelayNext(0.6f);
	}

	// 聚义
	public void Action6806()
	{
		mFullOver.SetActive(false);
        ShowWindowTab("Meeting", 2);
	}

	// 聚义 
	public void Action6807()
	{
		mArrow.Hide();
		mOverlay.Hide();
		CreateTalker(6807);
	}

	// 聚义 
	public void Action6808()
	{
		mTalker.Hide();
		DelayExecute(1);
	}

	// 祭祖 新手
	// 祭祖 显示主城
	public void Action6900()
	{
		ShowHome();
	}

	// 祭祖 
	public void Action6901()
	{
		mTalker.Hide();
		ShowBuild("House2");
	}

	// 祭祖 
	public void Action6902()
	{
		mFullOver.SetActive(true);
		DelayNext(0.6f);
	}

	// 祭祖 
	public void Action6903()
	{
		mFullOver.SetActive(false);
		ShowMenu("House2", 0);
	}

	// 祭祖 
	public void Action6904()
	{
		mArrow.Hide();
		mOverlay.Hide();
        // Shows the dialog with text id 5204, the same one the House1 block uses; Action7004 uses
        // it as well.
        CreateTalker(5204);
	}

	// 祭祖 
	public void Action6905()
	{
		mTalker.Hide();
		DelayExecute(1);
	}

	// 族谱 新手
	// 族谱 显示主城
	public void Action7000()
	{
		ShowHome();
	}

	// 族谱 
	public void Action7001()
	{
		mTalker.Hide();
		ShowBuild("House3");
	}

	// 族谱 
	public void Action7002()
	{
		mFullOver.SetActive(true);
		DelayNext(0.6f);
	}

	// 族谱 
	public void Action7003()
	{
		mFullOver.SetActive(false);
		ShowMenu("House3", 0);
	}

	// 族谱
	public void Action7004()
	{
		mArrow.Hide();
		mOverlay.Hide();
        CreateTalker(5204);
	}

	// 族谱 
	public void Action7005()
	{
		mTalker.Hide();
		DelayExecute(1);
	}
}
