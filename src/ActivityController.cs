/*
 * Builds the activity window. Start creates the tab and view collections, wires the close button
 * and the tab list, subscribes to the model's GetAll notification, and then requests every
 * activity. The reply is forwarded through CallMethod. AddActivityView registers an activity as a
 * tab whose index keys its view prefab, and then creates that view hidden. OnDestroy unsubscribes
 * before the base cleanup, so the model stops calling a destroyed window.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityController : Window
{

	private ActivityModel mModel;
	public ActivityController()
	{
	}
	
	protected override void Start()
	{
		mTabCollection = new ListCollection();
		mViewPrefabs = new Dictionary<int, UnityEngine.GameObject>();
		mViewGos = new Dictionary<int, UnityEngine.GameObject>();
		
		mLbTitle = UnityHelper.GetLabel(transform, "background/Title/Label");
		
		UIButton btnClose = UnityHelper.GetButton(transform, "background/btnClose");
		UIEventListener.Get(btnClose.gameObject).onClick = OnClose;

		mTabList = UnityHelper.GetObject(transform, "ScrollView/ListContent").GetComponent<UIListContent>();
		mTabList.ItemRenderer = LoadItem("ActivityTabItemRender");
		mTabList.eventHandler = OnSelectTab;

		mModel = ModelManager.GetModel<ActivityModel>();
		// The observer is added before the request is sent, so that the reply cannot arrive
		// unobserved.
		mModel.AddObserver("GetAll", GetAllActivity);
		
		mModel.RequestAllActivity();
		CityController.RemoveFlag("Activity");
	}

	protected override void OnDestroy()
	{
		if (mModel != null)
		{
			mModel.RemoveObserver("GetAll", GetAllActivity);
		}
		base.OnDestroy();
	}

	public void AddActivityView(AllActivityListValue act, GameObject go)
	{
		GameObject view = CreateView(AddActView(act, go));
		view.SetActive(false);
	}

	protected ActTabData AddActView(AllActivityListValue act, GameObject go)
	{
		ActTabData tabData = new ActTabData();
		// The index is the number of prefabs already registered, so the first activity gets 0 and
		// the next gets 1. This keeps each tab index equal to its key in mViewPrefabs.
		tabData.index = mViewPrefabs.Count;
		tabData.isSelect = false;
		tabData.isDestroy = false;

		tabData.id = act.id;
		tabData.title = act.active_title;
		// Only an active value of 1 sets the flag.
		tabData.isFlag = act.active == 1;
		tabData.stime = act.stime;
		tabData.etime = act.etime;
		tabData.desc = act.active_desc;
		tabData.window = this;
		mViewPrefabs.Add(tabData.index, go);
		mTabCollection.Add(tabData);
		return tabData;
	}
	
	private void GetAllActivity(object data)
	{
		CallMethod("GetAllActivity", data);
	}

	protected override void ChangeSelect(TabData data)
	{
		base.ChangeSelect(data);
	}
}
