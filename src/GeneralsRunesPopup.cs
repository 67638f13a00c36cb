/*
 * Drives a popup for viewing and managing the runes in six numbered slots of the selected hero.
 * Show instantiates the prefab and sets the starting slot. Start caches the widgets, wires the
 * click handlers and subscribes to four GeneralsModel notifications, and CommitData then draws the
 * first slot. The tabs, the rune discs and OnChangeToggle all share mNum, which indexes
 * mRunesEquip and filters the bag list by runes_position, while a list click sets mRunesItem for
 * the bag-rune panel's buttons. Each button sends a model request, and the matching success
 * notification updates the model lists, mRunesEquip and the views; a strengthen result first plays
 * a 20-tick slider animation behind mWindowLock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Start fills the widget fields by looking up child paths under this transform, so the prefab's
/// hierarchy names must match the strings used there.
/// </summary>
public class GeneralsRunesPopup : UIAutoCommitBehaviour
{   

    /// <summary>
    /// Index 0..5 of the selected slot. It indexes mToggle, mRunes, mRunesSelect and mRunesEquip,
    /// and UpdataListRunes compares runes_position with mNum + 1, so slot 0 lists position-1 runes.
    /// </summary>
    public int mNum = 0;

    public GeneralsModel mModel = null;
    public GlobalModel mGlobalModel = null;

    #region 按钮

    /// <summary>
    /// Tiled scroll list of bag runes for the current slot; item clicks arrive at OnClickItem.
    /// </summary>
    public UIListLayoutTiled mUIListContent;
    public ListCollection mListCollection;

    //关闭            
    public UIButton mBtnClose = null;
    #endregion

    //Tab页
    public GameObject[] mToggle = null;
    public UILabel[] mLblToggle =null;
    public UILabel mLblBagNum = null;
    /// <summary>
    /// Result of the last strengthen request, stored by StrengthenSuccess. UpdateEffect reads
    /// intensifySuc from it and UpdateStrengSuccessRunesInfo reads list_vo.
    /// </summary>
    public StoneFuIntensifyInfoValue mStrengInfo = null;

    //是否开启了属性项目
    public bool mIsOpenTab = false;
    
    //1-6属性
    public GameObject[] mRunes = null;
    public GameObject[] mSprRunesIcon = null;
    public UISprite[] mRunesIcon =null;
    //选择的符文的框
    public UISprite[] mRunesSelect = null;

    //当前符文
    public StoneFuInfoVOListValue[] mRunesEquip = null;
    public UILabel mLblTitle = null;
    //1-3属性
    public UISprite[] mSprRunesSuit = null;

    //点击列表中选择的符文
    public StoneFuInfoVOListValue mRunesItem = null;
    /// <summary>
    /// Detail panel for a picked bag rune (path EquipRunes) with equip, strengthen and sale
    /// buttons. Every slot change and every successful equip or sale hides it.
    /// </summary>
    public GameObject RunesInfo = null;
    public UIButton mBtnEquipViewClose = null;
    public UILabel mLblEquipViewRunesName = null;
    public UILabel mLblEquipViewRunesSuit = null;
    public UILabel mLblEquipViewRunesStrengthenCostNum = null;
    public UILabel mLblEquipViewRunesMain = null;
    public UILabel[] mLblEquipViewRunesAttribute = null;
    public UIButton mBtnEquipViewEquip = null;
    public UIButton mBtnEquipViewStrengthen = null;
    public UIButton mBtnEquipViewSale = null;
    public UILabel mLblEquipViewBtnEquip = null;
    public UILabel mLblEquipViewBtnStrengthen = null;
    public UILabel mLblEquipViewBtnSale = null;
    public UIItemItemRenderer mEquipViewRunesIcon = null;
    public UISprite[] mSprEquipViewStar = null;
    public UILabel mLblEquipViewMax = null;
    public UISprite mSprEquipViewGold = null;

    #region 装备ab脚本
    /// <summary>
    /// Detail panel for the rune in the current slot (RunesEquipInfo/RunesEquip).
    /// UpdataRunesEquipInfo shows it only while mRunesEquip[mNum] is set.
    /// </summary>
    public GameObject RunesEquip = null;
    public UIButton mBtnUnloadViewClose = null;
    public UILabel mLblUnloadViewRunesName = null;
    public UILabel mLblUnloadViewRunesSuit = null;
    public UILabel mLblUnloadViewRunesStrengthenCostNum = null;
    public UILabel mLblUnloadViewRunesMain = null;
    public UILabel[] mLblUnloadViewRunesAttribute = null;
    public UIButton mBtnUnloadViewUnload = null;
    public UIButton mBtnUnloadViewStrengthen = null;
    public UILabel mLblUnloadViewBtnUnload = null;
    public UILabel mLblUnloadViewBtnStrengthen = null;
    public UIItemItemRenderer mUnloadViewRunesIcon = null;
    public UISprite[] mSprUnloadViewStar = null;
    public UILabel mLblUnloadViewMax = null;
    public UISprite mSprUnloadViewGold = null;
    #endregion

    /// <summary>
    /// While false, OnToggle, OnChangeToggle and OnChangeRunes return at once. It starts true, and
    /// IsChange sets it true again.
    /// </summary>
    public bool mIsChangeTab = true;

    /// <summary>
    /// Progress sliders of the two panels. The strengthen buttons copy one of them into mSprEffect
    /// for the animation.
    /// </summary>
    public UISlider mEquipRunesSprEffect =null;
    public UISlider mRunesEquipInfoSprEffect = null;

    /// <summary>
    /// Slider being animated. A non-null value means a strengthen is in progress, so both
    /// strengthen buttons ignore clicks until UpdateEffect clears it on its last tick.
    /// </summary>
    public UISlider mSprEffect = null;

    //特效计时器
    public int mEffectTime = -1;

    /// <summary>
    /// PanelLock object. Effect shows it, and the last animation tick hides it.
    /// </summary>
    public GameObject mWindowLock =null;

    #region 单例构造
    /// <summary>
    /// Loads the prefab from the Generals module, instantiates it and registers it with
    /// PopupManager, then stores the starting slot and calls InvalidNow. CommitData later reads
    /// mNum through OnChangeToggle to pick the first slot.
    /// </summary>
    public static void Show(int num, Transform parent = null)
    {
        GameObject prefab = AssetManager.LoadAtModule("GeneralsRunesPopup", "Generals");
        GameObject instance = (GameObject)GameObject.Instantiate(prefab);
        PopupManager.AddPopup(instance, true, false, parent);
     	GeneralsRunesPopup mMedal = instance.GetComponent<GeneralsRunesPopup>();
        mMedal.mNum = num;
        mMedal.InvalidNow();
    }
    #endregion

    /// <summary>
    /// 成功回调数值
    /// </summary>
    public static float[] Success = new float[] { 0.2f, 0.4f, 0.6f, 0.7f, 0.75f, 0.77f, 0.78f, 0.79f ,0.8f ,0.82f ,0.8f ,0.82f ,0.8f ,0.82f ,0.8f ,0.9f ,0.95f ,1.8f ,1,0};
    /// <summary>
    /// 失败回调数值
    /// </summary>
    public static float[] NoSuccess = new float[] { 0.2f, 0.4f, 0.6f, 0.7f, 0.75f, 0.77f, 0.78f, 0.79f ,0.8f ,0.82f ,0.8f ,0.82f ,0.8f ,0.82f ,0.7f ,0.2f ,0 ,0  ,0 ,0 };

     //初始化
    protected override void Start()
    {
        // Subscribes to the four rune notifications on the shared GeneralsModel; Close removes the
        // same four names.
        mModel = ModelManager.GetModel<GeneralsModel>();
        mModel.AddObserver("Strengthen_runes_success", new NotificationObserver(StrengthenSuccess));
        mModel.AddObserver("Equip_runes_success", new NotificationObserver(EquipSuccess));
        mModel.AddObserver("Unload_runes_success", new NotificationObserver(UnloadEquipSuccess));
        mModel.AddObserver("Sale_runes_success", new NotificationObserver(SaleEquipSuccess));
        mGlobalModel = ModelManager.GetModel<GlobalModel>();
        mBtnClose = UnityHelper.GetButton(this.transform, "BtnClose");
        EventDelegate.Add(mBtnClose.onClick, Close);

        // Six tabs, Toggle0..Toggle5, all route to OnToggle, which finds the clicked tab by its
        // GameObject name. The label format receives i + 1, so the tabs read 1 to 6.
        mToggle = new GameObject[6];
        mLblToggle = new UILabel[6];

        
        for (int i = 0; i < 6; i++)
        {
            mToggle[i] = UnityHelper.GetObject(transform, "Toggle/Toggle" + i);
            UIEventListener.Get(mToggle[i]).onClick = OnToggle;
            mLblToggle[i] = UnityHelper.GetLabel(transform, "Toggle/Toggle" + i + "/Label");
            mLblToggle[i].text = string.Format(XmlModel.GetLanguage("generalsHeroPopu_runes_popup_toggle_label"), i + 1);
        }

        // The list starts with an empty ListCollection, and UpdataListRunes refills it or nulls it
        // for each slot.
        mUIListContent = UnityHelper.GetObject(transform, "ScrollView/ListContent").GetComponent<UIListLayoutTiled>();
        mUIListContent.ItemRenderer = AssetManager.LoadAtControls("ItemItemRender");
        mUIListContent.EventHandler = OnClickItem;
        mUIListContent.DataProvider = new ListCollection();
        //设置标题背景文字
        mLblTitle = UnityHelper.GetLabel(this.transform, "RunesInfo/LblTitle");
        mLblTitle.text = XmlModel.GetLanguage("generalsHeroPopu_runes_runes_info_title");
       
        //符文组成
        mRunes = new GameObject[6];
        mSprRunesIcon = new GameObject[6];
        mRunesIcon = new UISprite[6];
        mRunesSelect = new UISprite[6];
        // Six rune discs, Runes0..Runes5, route to OnChangeRunes. Their icons and selection frames
        // start hidden.
        for (int i = 0; i < 6; i++)
        {
            mRunes[i] = UnityHelper.GetObject(this.transform, "RunesInfo/RunesDise/Runes" + i);
            UIEventListener.Get(mRunes[i]).onClick = OnChangeRunes;
            mSprRunesIcon[i] = UnityHelper.GetObject(mRunes[i], "SprRunesIcon");
            mSprRunesIcon[i].SetActive(false);
            mRunesIcon[i] = UnityHelper.GetSprite(mSprRunesIcon[i], "Icon");
            mRunesSelect[i] = UnityHelper.GetSprite(mRunes[i], "Select");
            mRunesSelect[i].gameObject.SetActive(false);
        }
        //说明界面
        //标题
        mLblTitle = UnityHelper.GetLabel(transform, "RunesInfo/LblTitle");
        mLblTitle.text = XmlModel.GetLanguage("generalsHeroPopu_runes_runes_info_title");
        // Three suit sprites, SprRunes0..SprRunes2, under RunesInfo.
        mSprRunesSuit = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            mSprRunesSuit[i] = UnityHelper.GetSprite(transform, "RunesInfo/SprRunes" + i);
        }

        //装备时候的脚本
        RunesInfo = UnityHelper.GetObject(transform, "EquipRunes");
        //关闭按钮
        mBtnEquipViewClose = UnityHelper.GetButton(RunesInfo, "BtnClose");
        EventDelegate.Add(mBtnEquipViewClose.onClick, OnBtnRunesInfoClose);
        //装备符文名
        mLblEquipViewRunesName = UnityHelper.GetLabel(RunesInfo, "LblRunesName");
        mLblEquipViewRunesSuit = UnityHelper.GetLabel(RunesInfo, "LblRunesSuit");
        //增加的属性
        mLblEquipViewRunesMain = UnityHelper.GetLabel(RunesInfo, "LblRunesAttributeMain");
        // Five slots are allocated, but the loop below fills only indices 0 and 1
        // (LblRunesAttribute1 and 2); the others stay null.
        mLblEquipViewRunesAttribute = new UILabel[5];

        mSprEquipViewStar = new UISprite[6];
        
        // Star sprites SprStar1..SprStar6 fill all six entries, and the continue skips the
        // attribute lookup once i passes 1.
        for (int i = 0; i < 6; i++)
        {
            mSprEquipViewStar[i] = UnityHelper.GetSprite(RunesInfo, "SprStar" + (i + 1));
            if (i > 1)
            {
                continue;
            }

            //增加的属性0
            mLblEquipViewRunesAttribute[i] = UnityHelper.GetLabel(RunesInfo, "LblRunesAttribute" + (i + 1));
           
        }

        //装备符文按钮
        mBtnEquipViewEquip = UnityHelper.GetButton(RunesInfo, "BtnEquip");
        EventDelegate.Add(mBtnEquipViewEquip.onClick, OnBtnEquipViewEquip);
        //强化符文按钮
        mBtnEquipViewStrengthen = UnityHelper.GetButton(RunesInfo, "BtnStrengthen");
        EventDelegate.Add(mBtnEquipViewStrengthen.onClick, OnBtnEquipViewStrengthen);

        mBtnEquipViewSale = UnityHelper.GetButton(RunesInfo, "BtnSale");
        EventDelegate.Add(mBtnEquipViewSale.onClick, OnBtnEquipViewSale);

        mLblEquipViewBtnEquip = UnityHelper.GetLabel(mBtnEquipViewEquip, "Lbl");
        mLblEquipViewBtnEquip.text = XmlModel.GetLanguage("generalsHeroPopu_runes_equip");
        mLblEquipViewBtnStrengthen = UnityHelper.GetLabel(mBtnEquipViewStrengthen, "Lbl");
        mLblEquipViewBtnStrengthen.text = XmlModel.GetLanguage("generalsHeroPopu_runes_strengthen");

        mLblEquipViewBtnSale = UnityHelper.GetLabel(mBtnEquipViewSale, "Lbl");
        mLblEquipViewBtnSale.text = XmlModel.GetLanguage("generalsHeroPopu_runes_sale");

        mEquipViewRunesIcon = UnityHelper.Get<UIItemItemRenderer>(RunesInfo, "ItemItemRender");

        //强化满了
        mLblEquipViewMax = UnityHelper.GetLabel(mBtnEquipViewStrengthen, "LblMax");
        // The strengthen button holds three children: LblMax for a maxed rune, and SprGold plus
        // the cost label otherwise.
        mLblEquipViewMax.text = XmlModel.GetLanguage("generalsHeroPopu_runes_streng_max");

        //显示功能性
        mSprEquipViewGold = UnityHelper.GetSprite(mBtnEquipViewStrengthen, "SprGold");

        mLblEquipViewRunesStrengthenCostNum = UnityHelper.GetLabel(mBtnEquipViewStrengthen, "LblRunesStrengthenCostNum");

        //卸载时候的脚本
         #region 装备ab脚本
        RunesEquip = UnityHelper.GetObject(this.transform,"RunesEquipInfo/RunesEquip");

        //装备符文名
        mLblUnloadViewRunesName = UnityHelper.GetLabel(RunesEquip, "LblRunesName");
        mLblUnloadViewRunesSuit = UnityHelper.GetLabel(RunesEquip, "LblRunesSuit");
        //增加的属性
        mLblUnloadViewRunesMain = UnityHelper.GetLabel(RunesEquip, "LblRunesAttributeMain");
        // As in the bag panel, only indices 0 and 1 are filled below. UpdataRunesEquipInfo writes
        // attribute names into index 0 and their values into index 1.
        mLblUnloadViewRunesAttribute = new UILabel[5];

        mSprUnloadViewStar = new UISprite[6];


        for (int i = 0; i < 6; i++)
        {
            mSprUnloadViewStar[i] = UnityHelper.GetSprite(RunesEquip, "SprStar" + (i + 1));
            if (i > 1)
            {
                continue;
            }

            //增加的属性0
            mLblUnloadViewRunesAttribute[i] = UnityHelper.GetLabel(RunesEquip, "LblRunesAttribute" + (i + 1));

        }

        //装备符文按钮
        mBtnUnloadViewUnload = UnityHelper.GetButton(RunesEquip, "BtnUnload");
        EventDelegate.Add(mBtnUnloadViewUnload.onClick, OnBtnUnloadViewUnload);
        //强化符文按钮
        mBtnUnloadViewStrengthen = UnityHelper.GetButton(RunesEquip, "BtnStrengthen");
        EventDelegate.Add(mBtnUnloadViewStrengthen.onClick, OnBtnUnloadViewStrengthen);
        mLblUnloadViewBtnUnload = UnityHelper.GetLabel(mBtnUnloadViewUnload, "Lbl");
        mLblUnloadViewBtnUnload.text = XmlModel.GetLanguage("generalsHeroPopu_runes_unload");

        mLblUnloadViewBtnStrengthen = UnityHelper.GetLabel(mBtnUnloadViewStrengthen, "Lbl");
        mLblUnloadViewBtnStrengthen.text = XmlModel.GetLanguage("generalsHeroPopu_runes_strengthen");

        mUnloadViewRunesIcon = UnityHelper.Get<UIItemItemRenderer>(RunesEquip, "ItemItemRender");

        //强化满了
        mLblUnloadViewMax = UnityHelper.GetLabel(mBtnUnloadViewStrengthen, "LblMax");
        mLblUnloadViewMax.text = XmlModel.GetLanguage("generalsHeroPopu_runes_streng_max");

        mLblUnloadViewRunesStrengthenCostNum = UnityHelper.GetLabel(mBtnUnloadViewStrengthen, "LblRunesStrengthenCostNum");
        //显示
        mSprUnloadViewGold = UnityHelper.GetSprite(mBtnUnloadViewStrengthen, "SprGold");


        // Each panel has its own SprEffect slider; the strengthen button that was pressed decides
        // which one gets animated.
        mEquipRunesSprEffect = UnityHelper.GetObject(this.transform, "EquipRunes/SprEffect").GetComponent<UISlider>();
        mRunesEquipInfoSprEffect = UnityHelper.GetObject(this.transform, "RunesEquipInfo/SprEffect").GetComponent<UISlider>();

        #endregion
        #region 遮罩层
        mWindowLock = UnityHelper.GetObject(transform, "PanelLock");

        #endregion
        base.Start();
    }


    //执行数据
    protected override void CommitData()
    {


        // Draws the slot icons first, then selects slot mNum, which rebuilds the list, the
        // equipped panel and the suit display, and then redraws the equipped panel.
        UpdataRunesInfoIcon();

        OnChangeToggle(mNum);
        UpdataRunesEquipInfo();
        // The bag label is looked up here, not in Start. SaleEquipSuccess writes to it, so that
        // handler relies on CommitData having run.
        mLblBagNum = UnityHelper.GetLabel(transform ,"LblBagNum");
        // Shown as used/max; with 12 of 50 bag places taken it reads 12/50.
        mLblBagNum.text = mModel.mBag_num +"/" + mModel.mBag_num_max;
    }

    /// <summary>
    /// Moves the selection flag from the previous item to the clicked one and pushes both through
    /// UpdateItem so their rows redraw, then refreshes the bag-rune panel. data is cast with as to
    /// StoneFuInfoVOListValue.
    /// </summary>
    public void OnClickItem(string type, object data)
    {
        //选择了符文
        if (mRunesItem != null)
        {
            mRunesItem.isSelect = false;
            mUIListContent.DataProvider.UpdateItem(mRunesItem);
        }
        mRunesItem = data as StoneFuInfoVOListValue;
        mRunesItem.isSelect = true;
        mUIListContent.DataProvider.UpdateItem(mRunesItem);
        UpdateRunesInfo();

    }

    /// <summary>
    /// Matches the clicked object's name against Toggle0..Toggle5. The match becomes mNum and gets
    /// the "tab" sprite with an orange label, and the others get "tab2" with a yellow label. If no
    /// name matches, mNum keeps its value and every tab is drawn unselected.
    /// </summary>
    public void OnToggle(GameObject data)
    {
        if(mIsChangeTab ==false)
        {
            return;
        }
        for (int i = 0; i < 6; i++)
        {
            if (data.name.Equals("Toggle" + i))
            {
                mNum = i;
                mRunesSelect[i].gameObject.SetActive(true);
                mToggle[i].GetComponent<UISprite>().spriteName = "tab";
                mLblToggle[i].text =  "[fa8c00]" + string.Format(XmlModel.GetLanguage("generalsHeroPopu_runes_popup_toggle_label"), i + 1) + "[-]";

            }
            else
            {
                mRunesSelect[i].gameObject.SetActive(false);
                mToggle[i].GetComponent<UISprite>().spriteName = "tab2";
                mLblToggle[i].text = "[ffff00]" + string.Format(XmlModel.GetLanguage("generalsHeroPopu_runes_popup_toggle_label"), i + 1) + "[-]";

            }
        }
        // After the tab visuals, clears the item flag, hides the bag panel and redraws the list,
        // the equipped panel and the suit display in that order.
        UpdataItemSelect();
        RunesInfo.gameObject.SetActive(false);
        UpdataListRunes();
        UpdataRunesEquipInfo();
        UpdataRunesSuit();
    }
    //跳转面板的方法
    public void OnChangeToggle(int num)
    {
        // Same as OnToggle but takes the index directly. A num outside 0..5 leaves every tab
        // unselected and mNum unchanged.
        if (mIsChangeTab == false)
        {
            return;
        }
        for (int i = 0; i < 6; i++)
        {
            if (num == i)
            {
                mNum = i;
                mRunesSelect[i].gameObject.SetActive(true);
                mToggle[i].GetComponent<UISprite>().spriteName = "tab";
                mLblToggle[i].text = "[fa8c00]" + string.Format(XmlModel.GetLanguage("generalsHeroPopu_runes_popup_toggle_label"), i + 1) + "[-]";

            }
            else
            {
                mRunesSelect[i].gameObject.SetActive(false);
                mToggle[i].GetComponent<UISprite>().spriteName = "tab2";
                mLblToggle[i].text = "[ffff00]" + string.Format(XmlModel.GetLanguage("generalsHeroPopu_runes_popup_toggle_label"), i + 1) + "[-]";

            }
        }
        UpdataItemSelect();
        RunesInfo.gameObject.SetActive(false);
        UpdataListRunes();
        UpdataRunesEquipInfo();
        UpdataRunesSuit();
    }

    /// <summary>
    /// Same effect as OnToggle but keyed on the disc names Runes0..Runes5, so clicking a disc and
    /// clicking its tab select the same slot.
    /// </summary>
    public void OnChangeRunes(GameObject data)
    {
        if (mIsChangeTab == false)
        {
            return;
        }
        for(int i = 0 ; i< 6; i++)
        {
            if (data.name.Equals("Runes" + i))
            {
                mNum = i;
                mRunesSelect[i].gameObject.SetActive(true);
                mToggle[i].GetComponent<UISprite>().spriteName = "tab";
                mLblToggle[i].text = "[fa8c00]" + string.Format(XmlModel.GetLanguage("generalsHeroPopu_runes_popup_toggle_label"), i + 1) + "[-]";
                
            }
            else
            {
                mRunesSelect[i].gameObject.SetActive(false);
                mToggle[i].GetComponent<UISprite>().spriteName = "tab2";
                mLblToggle[i].text = "[ffff00]" + string.Format(XmlModel.GetLanguage("generalsHeroPopu_runes_popup_toggle_label"), i + 1) + "[-]";
            }
        }
        UpdataItemSelect();
        RunesInfo.gameObject.SetActive(false);
        UpdataListRunes();
        UpdataRunesEquipInfo();
        UpdataRunesSuit();
    }
    /// <summary>
    /// 更新物品是否被选择
    /// </summary>
    public void UpdataItemSelect()
    {
        // Clears only the flag. Every caller rebuilds the list right afterwards.
        if (mRunesItem != null)
        {
            mRunesItem.isSelect = false;
        }
    }
    
    /// <summary>
    /// 更新符文icon
    /// </summary>
    public void UpdataRunesInfoIcon()
    {
        this.CallMethod("UpdataRunesInfoIcon", null);
    }
    /// <summary>
    /// Redraws the bag-rune panel through CallMethod. OnClickItem and UpdateStrengSuccessRunesInfo
    /// call it after mRunesItem changes.
    /// </summary>
    public void UpdateRunesInfo()
    {
        this.CallMethod("UpdateRunesInfo", null);
    }


    /// <summary>
    /// 刷新卸载信息界面
    /// </summary>
    public void UpdataRunesEquipInfo()
    {
        // The panel shows only when the current slot holds a rune. An empty slot returns here,
        // before the CallMethod at the end.
        RunesEquip.gameObject.SetActive((mRunesEquip[mNum] != null));
        if (mRunesEquip[mNum] == null)
        {
            return;
        }
        //刷新数据啊
        if (mRunesEquip[mNum] != null)
        {
            // The rune's static row, looked up by itemid, supplies the quality, the name and the
            // suit id.
            XmlRunesEquip xml = XmlModel.Get("XmlRunesEquip", mRunesEquip[mNum].itemid) as XmlRunesEquip;

            #region 符文名字
            //符文名字
            mLblUnloadViewRunesName.text = ColorConfig.QulityStr[xml.quality_id] + xml.item_name + "+";
            //等级
            mLblUnloadViewRunesName.text += mRunesEquip[mNum].level + "[-]";
            // The name line is quality colour + name + "+" + level; a level-7 rune reads name+7.
            // The heading gets the main-attribute caption, and the secondary caption is appended
            // below when there are secondaries.
            mLblUnloadViewRunesMain.text = "[f6e27d]"+ XmlModel.GetLanguage("generalsHeroPopu_runes_main") +"[-]\n";
            #endregion
            #region 符文套装
            //符文套装
            XmlRunesSuit suitXml = XmlModel.Get("XmlRunesSuit", xml.belong_suit) as XmlRunesSuit;
            //套装效果说明
            //1
            mLblUnloadViewRunesSuit.text = "[6eb6c9]" + string.Format(XmlModel.GetLanguage("generalsHeroPopu_runes_suit_num") , suitXml.combination);
            //2
            mLblUnloadViewRunesSuit.text += XmlModel.GetLanguage("generalsHeroPopu_runes_equip_info") + suitXml.suit_describe;
            mLblUnloadViewRunesSuit.text += "[-]";
            #endregion

            #region 符文图片
            //符文图片
            mUnloadViewRunesIcon.Data = mRunesEquip[mNum];
            // Lays the stars out centred on the icon's x position; see SetStarPoint.
            SetStarPoint(mSprUnloadViewStar, mRunesEquip[mNum].star, mUnloadViewRunesIcon.transform.localPosition.x);
            #endregion 

            #region 符文属性
            //属性
            //对应符文属性表中的属性
            XmlRunesAttribute mainXml =  XmlModel.Get("XmlRunesAttribute", mRunesEquip[mNum].att.main.attribute_type) as XmlRunesAttribute;
            #region 主属性
            //主属性
            mLblUnloadViewRunesAttribute[0].text = "[f6e27d]" + XmlModel.GetLanguage(mainXml.name) +"[-]\n";
            // The stored value is divided by 10 and shown with %, so a stored 150 shows as + 15%.
            mLblUnloadViewRunesAttribute[1].text = "[f6e27d]+ " + mRunesEquip[mNum].att.main.attribute_val /10 + "%[-]\n";
            #endregion
        
            //副属性
            if (mRunesEquip[mNum].att.two != null)
            {
                // Secondary attributes append lines to the same two labels, names on index 0 and
                // values on index 1. At most four are read, so three secondaries add three lines
                // to each label.
                mLblUnloadViewRunesMain.text = mLblUnloadViewRunesMain.text + XmlModel.GetLanguage("generalsHeroPopu_runes_secondary") ;
                for (int i = 0; i < 4; i++)
                {
                    if (mRunesEquip[mNum].att.two.Length > i)
                    {
                        mainXml =  XmlModel.Get("XmlRunesAttribute", mRunesEquip[mNum].att.two[i].attribute_type) as XmlRunesAttribute;
                        mLblUnloadViewRunesAttribute[0].text = mLblUnloadViewRunesAttribute[0].text + XmlModel.GetLanguage(mainXml.name) + "\n";
                        mLblUnloadViewRunesAttribute[1].text = mLblUnloadViewRunesAttribute[1].text + "+ ";
                        mLblUnloadViewRunesAttribute[1].text = mLblUnloadViewRunesAttribute[1].text + mRunesEquip[mNum].att.two[i].attribute_val / 10;
                        mLblUnloadViewRunesAttribute[1].text = mLblUnloadViewRunesAttribute[1].text + "%\n";
                    }
                }
            }
            #endregion

            #region 符文强花
            //增强界面设置

            if (mRunesEquip[mNum].level >= 15)
            {
                // At level 15 or above, the button is disabled and only the max label shows.
                mBtnUnloadViewStrengthen.isEnabled = false;
                mLblUnloadViewMax.gameObject.SetActive(true);
                mLblUnloadViewRunesStrengthenCostNum.gameObject.SetActive(false);
                mSprUnloadViewGold.gameObject.SetActive(false);
                mLblUnloadViewBtnStrengthen.gameObject.SetActive(false);
            }
            else
            {
                // Below level 15, the button is enabled only when the user's silver covers
                // GetStrengthenCost. The cost text is written only on the affordable branch, but
                // the label is shown on both.
                if (GlobalModel.GetUser().silver < GetStrengthenCost(mRunesEquip[mNum]))
                {
                    mBtnUnloadViewStrengthen.isEnabled = false;

                }
                else
                {
                    mLblUnloadViewRunesStrengthenCostNum.text = GetStrengthenCost(mRunesEquip[mNum]).ToString();
                    mBtnUnloadViewStrengthen.isEnabled = true;
                }
                mLblUnloadViewRunesStrengthenCostNum.gameObject.SetActive(true);
                mLblUnloadViewMax.gameObject.SetActive(false);
                mSprUnloadViewGold.gameObject.SetActive(true);
                mLblUnloadViewBtnStrengthen.gameObject.SetActive(true);
            }
            #endregion


        }

        this.CallMethod("UpdataRunesEquipInfo", null);
    }

    //刷新套装信息
    public void UpdataRunesSuit()
    {
        
        this.CallMethod("UpdataRunesSuit", null);
    }

    /// <summary>
    /// 是否已经添加到套装属性列表
    /// </summary>
    /// <param name="list"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public GeneralsRunesEquipSuit IsAddList(List<GeneralsRunesEquipSuit> list, int id)
    {
        // Linear search that returns the first entry whose runesSuitId equals id, or null when
        // none does or the list is empty.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].runesSuitId == id)
            {
                return list[i];
            }
        }
        return null;
    }

    public void UpdataListRunes()
    {

        // A fresh collection is created on every call. The rows for this slot are gathered into a
        // local list and handed to UpdataItem.
        mListCollection = new ListCollection();
        //当前穿戴符文
        //已经穿戴符文列表刷新
        List<StoneFuInfoVOListValue> list = new List<StoneFuInfoVOListValue>();
        // With no runes at all, the list provider is set to null and UpdataItem is not called.
        // With runes but none at this position, UpdataItem gets an empty list.
        if (mModel.mListAllRunes.Count < 1)
        {
            mUIListContent.DataProvider = null;
        }
        else
        {
            for (int j = 0; j < mModel.mListAllRunes.Count; j++)
            {
                XmlRunesEquip wenXml = XmlModel.Get("XmlRunesEquip", mModel.mListAllRunes[j].itemid) as XmlRunesEquip;
                // runes_position is 1-based, so slot mNum 2 keeps runes whose position is 3.
                if (wenXml.runes_position == (mNum + 1))
                {
                    list.Add(mModel.mListAllRunes[j]);
                }
            }
            UpdataItem(list);
        }
        this.CallMethod("UpdataListRunes", null);
    }

    /// <summary>
    /// List Item
    /// </summary>
    /// <param name="list"></param>
    public void UpdataItem(List<StoneFuInfoVOListValue> list)
    {
        CallMethod("UpdataItem", list);
    }

    public void IsChange()
    {
        // Re-enables slot changes for the three slot-change handlers.
        mIsChangeTab = true;
    }


    ///-------------------
    ///Notification
    /// -------------------

    /// <summary>
    /// 符文强化
    /// </summary>
    /// <param name="data"></param>
    public void StrengthenSuccess(System.Object data)
    {
        // Stores the server result and starts the animation. The new level and attributes are
        // applied only when a successful animation ends.
        mStrengInfo = data as StoneFuIntensifyInfoValue;
        Effect();
    }
    /// <summary>
    /// 装备符文返回
    /// </summary>
    /// <param name="data"></param>
    public void EquipSuccess(System.Object data = null)
    {
        // Treats mRunesItem as the rune just equipped in slot mNum, so it must still be the rune
        // sent by OnBtnEquipViewEquip. A rune already in the slot is removed from
        // mListAllEquipRunes. The new rune moves from the bag list to the equipped list with the
        // selected hero's id, and every view is redrawn.
        AudioManager.PlaySound("item_load");
        //卸载原来的符文
        if (mRunesEquip[mNum] != null)
        {
            mModel.mListAllEquipRunes.Remove(mRunesEquip[mNum]);
        }
        mRunesItem.isSelect = false;
        mRunesEquip[mNum] = mRunesItem;
        mRunesEquip[mNum].heroid = mGlobalModel.selectHero.hero.hero_id;
        mModel.mListAllRunes.Remove(mRunesItem);
        mModel.mListAllEquipRunes.Add(mRunesItem);
        UpdataListRunes();
        UpdataRunesEquipInfo();
        UpdataRunesInfoIcon();
        RunesInfo.gameObject.SetActive(false);
        UpdataRunesSuit();

        this.CallMethod("EquipSuccess", null);

    }

    /// <summary>
    /// 卸载符文返回
    /// </summary>
    /// <param name="data"></param>
    public void UnloadEquipSuccess(System.Object data = null)
    {
        // Moves the slot's rune back into the bag list, sets its heroid to 0 and empties the slot
        // before redrawing, so UpdataRunesEquipInfo then hides the panel.
        AudioManager.PlaySound("item_unload");
        mModel.mListAllRunes.Add(mRunesEquip[mNum]);
        mModel.mListAllEquipRunes.Remove(mRunesEquip[mNum]);
        mRunesEquip[mNum].heroid = 0;
        mRunesEquip[mNum] = null;
        UpdataRunesInfoIcon();
        UpdataListRunes();
        UpdataRunesEquipInfo();
        UpdataRunesSuit();
        this.CallMethod("UnloadEquipSuccess", null);

    }

    /// <summary>
    /// 出售符文返回
    /// </summary>
    /// <param name="data"></param>
    public void SaleEquipSuccess(System.Object data = null)
    {
        // Drops the sold rune from both the model list and the global FuWens list, decrements the
        // bag count and refreshes its label. mRunesItem is cleared, so later panel actions need a
        // new pick.
        mModel.mListAllRunes.Remove(mRunesItem);
        ModelManager.GetModel<GlobalModel>().FuWens.Remove(mRunesItem);
        UpdataListRunes();
        mModel.mBag_num--;
        mLblBagNum.text = mModel.mBag_num + "/" + mModel.mBag_num_max;
        mRunesItem = null;
        RunesInfo.gameObject.SetActive(false);

        this.CallMethod("SaleEquipSuccess", null);
    }


    ///------------------------------------
    public void Close()
    {
        // Unsubscribes the four notifications, asks the model to refresh the hero info, plays the
        // close sound and removes the popup.
        if (mModel != null)
        {
            mModel.RemoveObserver("Strengthen_runes_success", new NotificationObserver(StrengthenSuccess));
            mModel.RemoveObserver("Equip_runes_success", new NotificationObserver(EquipSuccess));
            mModel.RemoveObserver("Unload_runes_success", new NotificationObserver(UnloadEquipSuccess));
            mModel.RemoveObserver("Sale_runes_success", new NotificationObserver(SaleEquipSuccess));

        }
        mModel.UpdataHeroInfo();
        AudioManager.PlayCloseSound();
        PopupManager.RemovePopup(gameObject, true);
        
    }


    public void OnBtnRunesInfoClose()
    {
        AudioManager.PlayCloseSound();
        RunesInfo.gameObject.SetActive(false);
    }

    public void OnBtnEquipViewEquip()
    {
        AudioManager.PlayButtonSound();
        XmlRunesEquip xml = XmlModel.Get("XmlRunesEquip",mRunesItem.itemid) as XmlRunesEquip;
        // Equips the picked rune at its own runes_position for the selected hero. If the slot
        // already holds a rune, a confirm dialog runs first, and the request is sent only when the
        // callback gets 1.
        if (mRunesEquip[mNum] != null)
        {
            Alert.Show(XmlModel.GetLanguage("generalsHeroPopu_equip_runes"), XmlModel.GetLanguage("generalsHeroPopu_equip_runes_title"), 3, null, (uint detail) =>
            {
                if (detail == 1)
                {
                    mModel.EquipRunes(mRunesItem.id, mGlobalModel.selectHero.hero.hero_id, xml.runes_position); 
                }
            });
        }
        else
        {
            mModel.EquipRunes(mRunesItem.id, mGlobalModel.selectHero.hero.hero_id, xml.runes_position);
        }
    }

    /// <summary>
    /// 符文强化按钮
    /// </summary>
    public void OnBtnEquipViewStrengthen()
    {
        // Only one strengthen runs at a time: mSprEffect stays set from here until the last
        // animation tick.
        if(mSprEffect != null)
        {
            return;
        }
        mSprEffect = mEquipRunesSprEffect;
        AudioManager.PlayButtonSound();
        mModel.StrengthenRunes(mRunesItem.id ,true );
    }

    /// <summary>
    /// 出售符文按钮
    /// </summary>
    public void OnBtnEquipViewSale()
    {
        AudioManager.PlayButtonSound();
        // Runes above 5 stars or at level 9 and up ask for confirmation, and the text carries the
        // rune's name; others are sold at once. A 3-star level-9 rune asks, a 6-star level-0 rune
        // asks, and a 5-star level-8 rune does not.
        if (mRunesItem.star > 5|| mRunesItem.level >= 9)
        {
         
         Alert.Show(string.Format(string.Format(XmlModel.GetLanguage("generalsHeroPopu_sale_runes"),(XmlModel.Get("XmlRunesEquip", mRunesItem.itemid) as XmlRunesEquip).item_name), new object[0]), XmlModel.GetLanguage("generalsHeroPopu_sale_runes_title"), 3, null, (uint detail) =>
         {
             if (detail == 1)
             {
                 mModel.SaleRunes(mRunesItem.id);
             }
         });   
        }
        else
        {
          mModel.SaleRunes(mRunesItem.id);
        }
    }

    /// <summary>
    /// 卸载符文按钮
    /// </summary>
    public void OnBtnUnloadViewUnload()
    {
        AudioManager.PlayButtonSound();
        // The unload cost comes from the XmlRunesRemove row keyed by the rune's star. remove_cost
        // is split on '_' and part 1 goes into the confirm text, so the string needs at least two
        // parts.
        XmlRunesRemove xml = XmlModel.Get("XmlRunesRemove", mRunesEquip[mNum].star) as XmlRunesRemove;
        string[] tmp = xml.remove_cost.Split('_');
        Alert.Show(string.Format(string.Format(XmlModel.GetLanguage("generalsHeroPopu_unload_runes_info"), tmp[1]), new object[0]), XmlModel.GetLanguage("com_tips"), 3, null, (uint detail) =>
        {
            if (detail == 1)
            {
                mModel.UnloadRunes(mRunesEquip[mNum].id);
            }
        });   

    }

    /// <summary>
    /// 符文强化按钮
    /// </summary>
    public void OnBtnUnloadViewStrengthen()
    {
        if (mSprEffect != null)
        {
            return;
        }
        // Same guard as the bag panel, but this path animates the equipped panel's slider and
        // strengthens the rune in slot mNum.
        mSprEffect = mRunesEquipInfoSprEffect;
        AudioManager.PlayButtonSound();
        mModel.StrengthenRunes(mRunesEquip[mNum].id , false);
    }
    /// <summary>
    /// 强化成功召唤动画并且执行数据逻辑
    /// </summary>
    public void Effect()
    {
        // Resets the counter to -1 so that the first tick reads index 0. The 20 passed here
        // matches the 20 entries of Success and NoSuccess and the index-19 end check in
        // UpdateEffect.
        mEffectTime = -1;
        UpdateManager.GetInstance().AddTimerHandler(UpdateEffect, 0.1f,20);
        mWindowLock.gameObject.SetActive(true);
        this.CallMethod("Effect", null);
    }

    /// <summary>
    /// 更新动画
    /// </summary>
    public void UpdateEffect()
    {
        // Each tick advances the index and sets the slider from Success or NoSuccess, chosen by
        // intensifySuc (1 means success). At index 19 it shows the result text, resets the
        // counter, frees mSprEffect and hides the lock; only a success also applies the new level
        // and attributes.
        mEffectTime++;
        if (mStrengInfo.intensifySuc == 1)
        {
            mSprEffect.value = GeneralsRunesPopup.Success[mEffectTime];
            if (mEffectTime == 19)
            {
                LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_strengthen_success"),null);
                UpdateStrengSuccessRunesInfo();
                mEffectTime = -1;
                mSprEffect = null;
                mWindowLock.gameObject.SetActive(false);
            }
        }
        else
        {
            mSprEffect.value = GeneralsRunesPopup.NoSuccess[mEffectTime];
            if (mEffectTime == 19)
            {
                LabelAlert.Show(XmlModel.GetLanguage("generalsHeroPopu_strengthen_failure"),null);
                mEffectTime = -1;
                mSprEffect = null;
                mWindowLock.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 更新强化成功后符文的信息
    /// </summary>
    public void UpdateStrengSuccessRunesInfo()
    {
        // mIsEquipPopup picks the target. When false, the rune in slot mNum is updated and the
        // equipped panel redrawn; when true, mRunesItem, its panel and its list row are updated.
        // In both cases level rises by one and att is replaced by list_vo.
        if (!mModel.mIsEquipPopup)
        {
            mRunesEquip[mNum].level++;
            mRunesEquip[mNum].att = mStrengInfo.list_vo;
            //符文图片
            UpdataRunesEquipInfo();
        }
        else
        {
            mRunesItem.level++;
            mRunesItem.att = mStrengInfo.list_vo;
            
            UpdateRunesInfo();
            mUIListContent.DataProvider.UpdateItem(mRunesItem);
        }
    }



    /// <summary>
    /// 设置星级位置
    /// </summary>
    /// <param name="spr"></param>
    /// <param name="straNum"></param>
    public void SetStarPoint(UISprite[] spr, int straNum , float point)
    {
        // Shows the first straNum of six stars and lays them in a row centred on point. Star 0
        // starts half a star width per extra star to the left, scaled by star 0's scale, and each
        // next star sits one width to the right. With width 20, scale 1, point 100 and 3 stars,
        // the stars land at 80, 100 and 120; hidden stars are positioned too.
        for (int i = 0; i < 6; i++)
        {
            spr[i].gameObject.SetActive(straNum > i);
            if (i == 0)
            {
                spr[i].transform.localPosition = new Vector3(point - (spr[0].localSize.x / 2 * (straNum-1)) * spr[0].transform.localScale.x, spr[0].transform.localPosition.y, 1);
            }
            else
            {
                spr[i].transform.localPosition = new Vector3(spr[i-1].transform.localPosition.x + spr[i].localSize.x * spr[0].transform.localScale.x, spr[0].transform.localPosition.y, 1);
            }
        }
    }

    //获取强化价格
    public int  GetStrengthenCost(StoneFuInfoVOListValue value)
    {
        // Reads the XmlRunesStrengthenSell row for the rune's current level and picks column
        // upgrade_1..upgrade_6 by star. That text is split on '_' and part 1 is parsed as the
        // cost; a 4-star rune uses upgrade_4 of its level's row.
        if(value.star ==1)
        {
            string[] tmp = (XmlModel.Get("XmlRunesStrengthenSell", value.level) as XmlRunesStrengthenSell).upgrade_1.Split('_');
             return int.Parse(tmp[1]);
        }
        else if (value.star == 2)
        {
            string[] tmp = (XmlModel.Get("XmlRunesStrengthenSell", value.level) as XmlRunesStrengthenSell).upgrade_2.Split('_');
            return int.Parse(tmp[1]);
        }
        else if (value.star == 3)
        {
            string[] tmp = (XmlModel.Get("XmlRunesStrengthenSell", value.level) as XmlRunesStrengthenSell).upgrade_3.Split('_');
            return int.Parse(tmp[1]);
        }
        else if (value.star == 4)
        {
            string[] tmp = (XmlModel.Get("XmlRunesStrengthenSell", value.level) as XmlRunesStrengthenSell).upgrade_4.Split('_');
            return int.Parse(tmp[1]);
        }
        else if (value.star == 5)
        {
            string[] tmp = (XmlModel.Get("XmlRunesStrengthenSell", value.level) as XmlRunesStrengthenSell).upgrade_5.Split('_');
            return int.Parse(tmp[1]);
        }
        else if (value.star == 6)
        {
            string[] tmp = (XmlModel.Get("XmlRunesStrengthenSell", value.level) as XmlRunesStrengthenSell).upgrade_6.Split('_');
            return int.Parse(tmp[1]);
        }
        // Stars outside 1..6 cost 0.
        return 0;
    }
}
