/*
 * Controls a tabbed window. It instantiates the shared Window prefab, lets subclasses register tab
 * views in InitView through AddView, and shows the tabs in a scrolling list. Selecting a tab hides
 * or destroys the previous view and reuses or instantiates the new one. An index asked for before
 * the list is ready is kept in mStartIndex and applied when the list first validates.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class Window : Controller
{
    /// <summary>
    /// Height of one tab in the scrolling list, used to turn an index into a scroll offset and
    /// back.
    /// </summary>
    private const int ITEM_SIZE = 180;

    protected GameObject mWindow;			//窗口实例
    protected UILabel mLbTitle;					//当前Tab的标题
    protected TabData mLastTab;
    protected GameObject mCurView;					//当前Tab的显示容器
    protected UIPanel mTabListPanel;				//当前Tab列表容器
    protected UIListContent mTabList;				//当前Tab列表
    protected ListCollection mTabCollection;		//当前Tab数据源
    protected Dictionary<int, GameObject> mViewPrefabs;	//看板类列表
    protected Dictionary<int, GameObject> mViewGos;		//看板类容器
    protected int mStartIndex;
    protected Vector3 mStartPosition;
    private bool mIsInitialize;

    /// <summary>
    /// Every digit is removed from the name to find the module, so Shop2 opens module Shop. The
    /// full name finds the building XML whose id is stored as the open building.
    /// </summary>
    public static void Show(string name, int index = 0)
    {
        if (name != string.Empty)
        {

            ModuleManager.Show(Regex.Replace(name, @"\d+?", string.Empty, RegexOptions.None), false);
            Window window = ModuleManager.Current.GetComponent<Window>();
            if (window != null)
            {
                // If the list has not validated yet, this only stores the index in mStartIndex,
                // which Start or the pending validation then applies.
                window.selectIndex = index;
                XmlBuild xml = ModelManager.GetModel<CityModel>().GetXmlByName(name);
                AudioManager.PlayButtonSound();
                if (xml != null)
                {
                    ModelManager.GetModel<CityModel>().openBuildID = xml.id;
                }

            }
        }
    }

    public string title
    {
        get { return mLbTitle.text; }
        set { mLbTitle.text = value; }
    }

    /// <summary>
    /// InitView must fill the tab collection before RefreshView binds it to the list.
    /// </summary>
    protected override void Start()
    {
        mTabCollection = new ListCollection();
        mViewPrefabs = new Dictionary<int, GameObject>();
        mViewGos = new Dictionary<int, GameObject>();

        //创建窗口
        mWindow = Instantiate(AssetManager.LoadAtControls("Window")) as GameObject;
        mWindow.name = "Window";
        mWindow.transform.parent = transform;
        mWindow.transform.localScale = Vector3.one;

        // 当前Tab标题
        mLbTitle = mWindow.GetLabel("Canvas/Title/Label");
        //关闭 按钮
        UIButton btnClose = mWindow.GetButton("Canvas/btnClose");
        UIEventListener.Get(btnClose.gameObject).onClick = OnClose;

        mTabListPanel = mWindow.GetObject("ScrollView").GetComponent<UIPanel>();
        // The list panel's start position is the zero point for ScrollSelect offsets.
        mStartPosition = mTabListPanel.transform.localPosition;
        mTabList = mWindow.GetObject("ScrollView/ListContent").GetComponent<UIListContent>();
       
        mTabList.ItemRenderer = AssetManager.LoadAtModule("TabItemRender", "Controls");
		mTabList.eventHandler = OnSelectTab;
        InitView();
        base.Start();
        RefreshView(mStartIndex);
    }

    /// <summary>
    /// 刷新视图 界面可以根据初始化有条件的控制 选择index 的逻辑
    /// </summary>
    public virtual void RefreshView(int index = 0)
    {
        // Setting DataProvider fires the one-shot onValidate, which marks the window ready,
        // selects mStartIndex and then unhooks itself.
        mStartIndex = index;
        //重新构想 刷新数据
        mTabList.onValidate = delegate
        {
            mIsInitialize = true;
            selectIndex = mStartIndex;
            mTabList.onValidate = null;
        };
        mTabList.DataProvider = mTabCollection;
    }

    protected virtual void InitView()
    {

    }

    public int selectIndex
    {
        get { return mLastTab.index; }
        set
        {
            // The tab changes only after validation and with an index inside the collection;
            // otherwise the value is kept as the start index.
            if (mIsInitialize && mTabCollection != null && mTabCollection.Count > value)
            {
                ChangeSelect(mTabCollection[value] as TabData);
                ScrollSelect(value);
            }
            else
            {
                mStartIndex = value;
            }
        }
    }

    public void HideTab()
    {
        mWindow.GetObject("ScrollView").SetActive(false);
        mWindow.GetSprite("Canvas/foreground").width = 985;
    }

    /// <summary>
    /// An isDestroy tab is rebuilt on every visit and destroyed when left; other tabs are created
    /// once and hidden when left. New tabs start unselected at depth 9.
    /// </summary>
    public TabData AddView(string title, string icon, GameObject go, bool isFlag = false, int num = 0, bool isDestroy = false)
    {
        TabData data = new TabData();
        data.icon = icon;
        // Index starts at the count of registered prefabs and moves up to the next unused key, so
        // tabs are numbered 0, 1, 2 in the order they were added.
        data.index = mViewPrefabs.Count;
        while (mViewPrefabs.ContainsKey(data.index)) data.index++;
        data.isSelect = false;
        data.title = title;
        data.depth = 9;
        data.isDestroy = isDestroy;
        data.isFlag = isFlag;
        data.num = num;
        data.window = this;
        mViewPrefabs.Add(data.index, go);
        mTabCollection.Add(data);

        return data;
    }

    public GameObject LoadView(string name)
    {
        return LoadPart(name, "view");
    }

    public GameObject LoadItem(string name)
    {
        return LoadPart(name, "item");
    }

    protected GameObject LoadPart(string name, string part)
    {
        return Load(part + "/" + name);
    }

    //窗口关闭
    protected virtual void OnClose(GameObject go)
    {
        AudioManager.PlayCloseSound();
        ModuleManager.Hide();
    }

    /// <summary>
    /// Reselecting the current tab does nothing. Depth 11 marks the selected tab and 9 the others,
    /// and selecting a tab clears its flag.
    /// </summary>
    protected virtual void ChangeSelect(TabData data)
    {
        if (mLastTab != null && mLastTab.index == data.index)
            return;

        if (mLastTab != null && mCurView != null)
        {
            if (mLastTab.isDestroy)
            {
                Destroy(mCurView);
            }
            else
            {
                mCurView.SetActive(false);
            }
        }

        if (mViewGos.ContainsKey(data.index))
        {
            mCurView = mViewGos[data.index];
            mCurView.SetActive(true);
        }
        else
        {
            mCurView = CreateView(data);
        }

        //如果是主动被激活标题 则是先前的视图
        if (mLastTab != null)
        {
            mLastTab.isSelect = false;
            mLastTab.depth = 9;
            mTabCollection.UpdateItem(mLastTab);
        }
        mLastTab = data;
        mLastTab.isSelect = true;
        mLastTab.isFlag = false;
        mLastTab.depth = 11;
        mTabCollection.UpdateItem(mLastTab);

        mLbTitle.text = mLastTab.title;
    }

    protected GameObject CreateView(TabData data)
    {
        GameObject go = mViewPrefabs[data.index];
        // A tab added with a null prefab has no view, and mCurView becomes null.
        if (go == null)
            return null;

        GameObject goView = Instantiate(go) as GameObject;
        goView.name = "TabView" + data.index;
        goView.transform.parent = transform;
        goView.transform.localScale = Vector3.one;
        goView.transform.localPosition = new Vector3(100f, -40f);

        // Only kept views are remembered, so a destroy-on-leave tab is instantiated again each
        // time it is selected.
        if (!data.isDestroy) mViewGos.Add(data.index, goView);

        TabView tabView = goView.GetComponent<TabView>();
        if (tabView != null)
        {
            tabView.SetTabData(data);
        }

        return goView;
    }

    protected void ClearView()
    {
        mViewPrefabs.Clear();
        foreach (var obj in mViewGos.Values)
        {
            Destroy(obj);
        }
        mViewGos.Clear();
        mTabCollection.Clear();
        mLastTab = null;
        Destroy(mCurView);
        mCurView = null;
    }

    public void RemoveView(TabData data)
    {
        mTabCollection.Remove(data);
        if (mViewPrefabs.ContainsKey(data.index))
        {
            mViewPrefabs.Remove(data.index);
        }

        if (mViewGos.ContainsKey(data.index))
        {
            Destroy(mViewGos[data.index]);
            mViewGos.Remove(data.index);
        }

        // The list is rebound with start index 0, so the first remaining tab is selected.
        RefreshView();
    }

    private void OnSpringFinish()
    {
        // Turns the list panel's vertical offset from its start into a tab index by dividing by
        // ITEM_SIZE and rounding, then selects that tab.
        int index = Mathf.RoundToInt((mTabListPanel.transform.localPosition.y - mStartPosition.y) / ITEM_SIZE);
        ChangeSelect(mTabCollection[index] as TabData);
    }

    /// <summary>
    /// Handles Select events, such as the one the tab renderer raises on click, by switching the
    /// view and scrolling the list to the tab.
    /// </summary>
    protected void OnSelectTab(String type, object data)
    {
        if ("Select" == type)
        {
            TabData tab = data as TabData;
            ChangeSelect(tab);
            ScrollSelect(tab.index);
        }
    }

    public void ScrollSelect(int index)
    {
        if (mTabListPanel != null)
        {
            // Springs the list so the tab sits ITEM_SIZE times index plus 90 above the start
            // position, so index 2 gives 450, at strength 5.
            SpringPanel.Begin(mTabListPanel.gameObject, mStartPosition + new Vector3(0, ITEM_SIZE * index + 90), 5);
        }
    }
}
