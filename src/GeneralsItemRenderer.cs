/*
 * Renders list cells for the generals screens: a hero-combination cell, a hero row in the training
 * choose list, a training slot with its countdown, and two culture item cells. Each renderer's
 * Start looks up child widgets by path and wires clicks, and CommitData redraws from mData. Clicks
 * are reported through eventHandler with a string type and a payload, except in the combination
 * cell, which opens a hero popup itself. The training slot alone keeps state over time: it runs a
 * per-tick countdown through UpdateManager, listens to GeneralsModel's "DeleteColdTime"
 * notification, and unregisters both in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// Cell pairing a hero head with a combination text; the light sprite follows the data's isLight
/// flag.
/// </summary>
public class GeneralsJunShiZuHeItemRender : UIItemRenderer
{
    private UIGeneralsHeadRenderer mHero;
    private UILabel mLblZuhe;
    private GeneralsJunShiZuheData mValue;
    private GeneralsModel mModel;

    private UISprite mSpLight;

    protected override void Start()
    {
        mModel = ModelManager.GetModel<GeneralsModel>();
        mHero = UnityHelper.Get<UIGeneralsHeadRenderer>(transform, "GeneralHeadItemRenderer");
        // Clicking the head goes to OnClickHeadData, which ignores the type and payload and uses
        // mValue from the last CommitData.
        mHero.eventHandler = OnClickHeadData;
        mLblZuhe = UnityHelper.GetLabel(transform, "zuhe");
        mSpLight = UnityHelper.GetSprite(transform, "light");
        base.Start();

    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            mValue = mData as GeneralsJunShiZuheData;
            mHero.Data = mValue.heroValue;
            mLblZuhe.text = mValue.zuhe;
            mSpLight.gameObject.SetActive(mValue.isLight);
        }
    }

    void OnClickHeadData(string type, object data)
    {
        // Opens the hero popup with the model's current hero item and this cell's hero value.
        GeneralsHeroPopup.Show(mModel.mCurHeroItem, mValue.heroValue);
    }

}
//修炼选择武将
public class GeneralsTraningChooseItemRenderer : UIItemRenderer
{
    /// <summary>
    /// Replaced by the data object in CommitData; the empty instance created in Start holds until
    /// then.
    /// </summary>
    private GeneralsItemValue mValue;
    private UILabel mLblName;
    private UILabel mLblBing;
    private UILabel mLblLv;
    private UIButton mBtnChoose;
    private UILabel mLblShow;
    private UILabel mLblQuality;
    private UILabel mLblExp;//经验值 
    private GeneralsModel mModel;
    private UIProgressBar mProgress;
    private UIHeroBodyItemRenderer mHeroBody;
    protected override void Start()
    {
        mModel = ModelManager.GetModel<GeneralsModel>();
        mValue = new GeneralsItemValue();
        mLblName = UnityHelper.GetLabel(transform, "name/Label");
        mLblBing = UnityHelper.GetLabel(transform, "bing/Label");
        mLblQuality = UnityHelper.GetLabel(transform, "quality/Label");
        mLblLv = UnityHelper.GetLabel(transform, "lv");
        mLblShow = UnityHelper.GetLabel(transform, "showBg/Label");
        mLblExp = UnityHelper.GetLabel(transform, "exp");
        mProgress = UnityHelper.Get<UIProgressBar>(transform, "ExpBar");
        mBtnChoose = UnityHelper.GetButton(transform, "Choose");
        EventDelegate.Add(mBtnChoose.onClick, OnClickChoose);
        mHeroBody = UnityHelper.Get<UIHeroBodyItemRenderer>(transform, "HeroBodyItemRender");
        base.Start();
    }
    protected override void CommitData()
    {
        if (mData != null)
        {
            mValue = mData as GeneralsItemValue;
            // Static hero data is looked up by hero_id; the stats shown below add the per-hero
            // *_added values to its base values.
            XmlHero mDialogDes = XmlModel.Get<XmlHero>(mValue.hero.hero_id);//表格 ID
            mLblName.text = mDialogDes.name;
            mLblBing.text = mDialogDes.arms_id.ToString();
            mLblLv.text = "Lv." + mValue.hero.level;
            // quality_id 1 to 6 maps to D, C, B, A, S, SS; any other value leaves the label's
            // previous text in place.
            switch (mValue.hero.quality_id)
            {
                case 1:
                    mLblQuality.text = "D";
                    break;
                case 2:
                    mLblQuality.text = "C";
                    break;
                case 3:
                    mLblQuality.text = "B";
                    break;
                case 4:
                    mLblQuality.text = "A";
                    break;
                case 5:
                    mLblQuality.text = "S";
                    break;
                case 6:
                    mLblQuality.text = "SS";
                    break;
            }
            mHeroBody.Data = mValue;
            // Each language key is followed by its own added value.
            mLblShow.text = XmlModel.GetLanguage("generalsHeroPopu_commander")
                + (mDialogDes.commander + mValue.hero.commander_added)
                + XmlModel.GetLanguage("generalsHeroPopu_intelligence")
                + (mDialogDes.intelligence + mValue.hero.intelligence_added)
                + XmlModel.GetLanguage("generalsHeroPopu_strength")
                + (mDialogDes.strength + mValue.hero.strength_added);
            // Shows exp against the total from GeneralsModel.AllExp for this level and star; the
            // float cast avoids integer division, e.g. exp 50 of 200 gives "50/200" and a bar at
            // 0.25.
            mLblExp.text = mValue.hero.exp + "/" + mModel.AllExp(mValue.hero.level, mValue.hero.star);
            mProgress.value = (float)mValue.hero.exp / mModel.AllExp(mValue.hero.level, mValue.hero.star);
        }
    }

    /// <summary>
    /// Raises "requestChoose" with the hero_id only, not the whole item value.
    /// </summary>
    private void OnClickChoose()
    {
        if (eventHandler != null)
        {
            eventHandler("requestChoose", mValue.hero.hero_id);
        }
    }

}

//修炼武将
public class GeneralsTraningItemRenderer : UIItemRenderer
{

    private UIGrid starGrid;
    private CityModel mCityModel;
    private GeneralsModel mModel;
    /// <summary>
    /// Star sprites, assigned outside this code; SetStars turns on the first level-many of them.
    /// </summary>
    public UISprite[] stars;
    private UISprite mSpHeroBg;
    private UISprite mSpLabelBg;
    private UISprite mSpBg;
    //是否激活修炼位
    private UIButton mBtnUp;
    private UIButton mBtnTranning;
    private UIButton mBtnBuy;
    private UILabel mLblTime;
    private UILabel mLblOpenLimit;
    private UILabel mLblNone;
    private UILabel mLblActivite;
    /// <summary>
    /// Exp figure shown when no countdown runs; OnClickTraing copies it to GeneralsModel.expNum.
    /// </summary>
    private int mEXP;
    private GeneralsTrainingData mTraningValue;
    /// <summary>
    /// Seconds left in the countdown; -2 marks an expired countdown, and any value of 0 or below
    /// lets OnClickTraing open the choose view.
    /// </summary>
    private long mTime;
    private XmlTrainup xml;

    protected override void Start()
    {
        mCityModel = ModelManager.GetModel<CityModel>();
        mModel = ModelManager.GetModel<GeneralsModel>();
        // Each slot instance registers, so one "DeleteColdTime" notification stops the countdowns
        // of all registered slots; OnDestroy removes the registration.
        mModel.AddObserver("DeleteColdTime", DeleteColdPosBack);
        starGrid = UnityHelper.Get<UIGrid>(transform, "heroStars/Grid");
        mBtnUp = UnityHelper.GetButton(transform, "Up");
        EventDelegate.Add(mBtnUp.onClick, OnClickUp);
        mBtnTranning = UnityHelper.GetButton(transform, "Tranning");
        EventDelegate.Add(mBtnTranning.onClick, OnClickTraing);
        mBtnBuy = UnityHelper.GetButton(transform, "Buy");
        EventDelegate.Add(mBtnBuy.onClick, OnClickBuy);
        mLblTime = UnityHelper.GetLabel(transform, "time");
        mLblOpenLimit = UnityHelper.GetLabel(transform, "openLimit");
        mLblNone = UnityHelper.GetLabel(transform, "none");
        mLblActivite = UnityHelper.GetLabel(transform, "activiteLabel");
        mSpHeroBg = UnityHelper.GetSprite(transform, "heroBg");
        mSpLabelBg = UnityHelper.GetSprite(transform, "labelBg");
        mSpBg = UnityHelper.GetSprite(transform, "bg");
        mTraningValue = new GeneralsTrainingData();
        base.Start();
    }

    /// <summary>
    /// Non-null data that is not GeneralsTrainingData is treated as an int slot number and drawn as
    /// a locked slot.
    /// </summary>
    protected override void CommitData()
    {
        if (mData != null)
        {
            mTraningValue = mData as GeneralsTrainingData;
            if (mTraningValue != null)
            {
                // SetStars also decides mBtnUp's visibility; the active branch below leaves that
                // choice alone, while the inactive branches hide the button.
                SetStars(mTraningValue.value.level);
                mSpHeroBg.spriteName = "people1";
                // A ctime of 0 or 1 means no countdown: any running timer is removed and the exp
                // figure is shown instead.
                if (mTraningValue.value.ctime != 0 && mTraningValue.value.ctime != 1)
                {
                    StartServerTime(mTraningValue.value.ctime);
                }
                else
                {
                    UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
                    mEXP = SLGMath.TranningExp(mCityModel.campLevel, SLGMath.StartPre(mTraningValue.value.level));
                    mSpLabelBg.gameObject.SetActive(false);
                    mLblTime.text = "#E#  " + mEXP;
                    mLblTime.GetComponent<UIAddSpriteAtLabel>().Refresh();
                    mSpBg.spriteName = "traningBg2";
                }
                // status 1 is an active slot; any other status shows the activation cost from
                // mTraningValue.cost and a buy button enabled per isEnable. This block runs after
                // the timer step, so its visibility settings override the ones made there.
                if (mTraningValue.value.status == 1)
                {
                    mLblTime.gameObject.SetActive(true);
                    mSpLabelBg.gameObject.SetActive(true);
                    starGrid.gameObject.SetActive(true);
                    mLblNone.gameObject.SetActive(false);
                    mLblOpenLimit.gameObject.SetActive(false);
                    mLblActivite.gameObject.SetActive(false);
                    mBtnBuy.gameObject.SetActive(false);
                    mBtnTranning.gameObject.SetActive(true);
                }
                else
                {
                    mLblTime.gameObject.SetActive(false);
                    mSpLabelBg.gameObject.SetActive(false);
                    mSpHeroBg.spriteName = "people0";
                    starGrid.gameObject.SetActive(false);
                    mLblOpenLimit.gameObject.SetActive(false);
                    mLblNone.gameObject.SetActive(true);
                    mLblNone.text = XmlModel.GetLanguage("generalsHeroPopu_jihuo");
                    mLblActivite.gameObject.SetActive(true);
                    mLblActivite.text = string.Format(XmlModel.GetLanguage("generalsHeroPopu_jihuocost"), mTraningValue.cost);
                    mBtnBuy.gameObject.SetActive(true);
                    mBtnBuy.isEnabled = mTraningValue.isEnable;
                    mBtnTranning.gameObject.SetActive(false);
                    mBtnUp.gameObject.SetActive(false);
                }
            }
            else
            {
                mLblTime.gameObject.SetActive(false);
                mSpLabelBg.gameObject.SetActive(false);
                mSpHeroBg.spriteName = "people0";
                starGrid.gameObject.SetActive(false);
                mLblActivite.gameObject.SetActive(false);
                mLblNone.gameObject.SetActive(true);
                mLblOpenLimit.gameObject.SetActive(true);
                // Slot 4 formats the "19_1" text with 20, every other slot with 30.
                mLblOpenLimit.text = (int)mData == 4 ? string.Format(XmlModel.GetLanguage("19_1"), 20) : string.Format(XmlModel.GetLanguage("19_1"), 30);
                mBtnTranning.gameObject.SetActive(false);
                mSpBg.spriteName = "traningBg2";
                mBtnUp.gameObject.SetActive(false);
                mBtnBuy.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The countdown lasts 8 * 3600 = 28800 seconds from ctime on the server clock. Example: 3600
    /// seconds elapsed gives mTime 25200, shown as 07:00:00; 28800 or more elapsed sets mTime to -2
    /// and shows the exp figure without a timer.
    /// </summary>
    void StartServerTime(long time)
    {
        long count = TimeHelper.serverTime - time;
        mTime = 8 * 3600 - count;
        if (8 * 3600 <= count)
        {
            mTime = -2;
            mEXP = SLGMath.TranningExp(mCityModel.campLevel, SLGMath.StartPre(mTraningValue.value.level));
            mSpLabelBg.gameObject.SetActive(false);
            mLblTime.text = "#E#  " + mEXP;
            mSpBg.spriteName = "traningBg2";
        }
        else
        {
            UpdateServerTime();
            // Any earlier registration of the handler is removed, then it is added with interval
            // 1; each tick lowers mTime by one.
            UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
            UpdateManager.GetInstance().AddTimerHandler(UpdataCountDownTime, 1);
        }
        mLblTime.GetComponent<UIAddSpriteAtLabel>().Refresh();
    }
    /// <summary>
    /// Stops itself once mTime goes negative: at mTime 0 the tick shows 00:00:00, mTime becomes -1
    /// and the handler is removed.
    /// </summary>
    void UpdataCountDownTime()
    {
        UpdateServerTime();
        if (mTime < 0)
        {
            UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
        }
    }


    void UpdateServerTime()
    {
        // Formats mTime as hh:mm:ss, e.g. 3725 gives 01:02:05; the decrement follows the display,
        // so the label shows the value before the tick.
        mLblTime.text = string.Format("{0:00}:{1:00}:{2:00}",
              mTime / 3600, mTime % 3600 / 60, ((mTime % 3600) % 60));
        mTime--;
        mSpBg.spriteName = "traningBg1";
    }

    /// <summary>
    /// Sets xml, which OnUp reads. With gold enabled the player first confirms the XmlTrainup cost
    /// for the current level; otherwise OnUp runs at once with 1.
    /// </summary>
    private void OnClickUp()
    {
        xml = XmlModel.Get<XmlTrainup>(mTraningValue.value.level);
        if (SettingConfig.isOpenGold)
            Alert.Show(string.Format(XmlModel.GetLanguage("generalsHeroPopu_costTip"), xml.cost), null, 15, null, OnUp);
        else
            OnUp(1);
    }
    /// <summary>
    /// Acts only for type 1 and needs the user's gold strictly above xml.cost; it then raises the
    /// star level locally, redraws stars, reports "clickUp" with pos_id and recomputes the exp
    /// figure for the new level.
    /// </summary>
    void OnUp(uint type)
    {
        if (type == 1)
        {
            if (GlobalModel.GetUser().gold > xml.cost)
            {
                mTraningValue.value.level++;
                SetStars(mTraningValue.value.level);
                if (eventHandler != null)
                {
                    eventHandler("clickUp", mTraningValue.value.pos_id);
                }
                mEXP = SLGMath.TranningExp(mCityModel.campLevel, SLGMath.StartPre(mTraningValue.value.level));
                mLblTime.text = "#E#  " + mEXP;
                mLblTime.GetComponent<UIAddSpriteAtLabel>().Refresh();
                mSpBg.spriteName = "traningBg2";
            }
            else
            {
                LabelAlert.Show(XmlModel.GetLanguage("5_23"));
            }
        }
    }

    private void OnClickTraing()
    {
        mModel.expNum=(mEXP);
        print(mTraningValue.value.pos_id);
        // With no countdown (mTime 0 or below, or ctime 0) the parent is asked to open the choose
        // view; otherwise skipping the wait is offered at floor(mTime / 600), e.g. 1500 seconds
        // left gives 2.
        if (mTime <= 0 || mTraningValue.value.ctime == 0)
        {
            if (eventHandler != null)
            {
                eventHandler("showChooseView", mTraningValue);
            }

        }
        else
        {
            if (SettingConfig.isOpenGold)
                Alert.Show(string.Format(XmlModel.GetLanguage("generalsHeroPopu_costTen"), Mathf.FloorToInt((float)mTime / 600)),
                    null, 15, null, OnDeleteTimeLImit);
            else
                OnDeleteTimeLImit(1);
        }
    }
    /// <summary>
    /// Asks the parent to activate this slot, passing the whole training data.
    /// </summary>
    private void OnClickBuy()
    {
        if (eventHandler != null)
        {
            eventHandler("ActivitePosHandle", mTraningValue);
        }
    }
    /// <summary>
    /// Raises "deleteChooseView" only for type 1.
    /// </summary>
    private void OnDeleteTimeLImit(uint type)
    {
        if (type == 1)
            eventHandler("deleteChooseView", mTraningValue);
    }

    /// <summary>
    /// Zeroing mTime lets the next training click open the choose view; the label keeps its last
    /// text.
    /// </summary>
    private void DeleteColdPosBack(object data)
    {
        mTime = 0;
        UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
    }

    /// <summary>
    /// All stars are hidden before the first lv are shown, so a lower level also clears stars. The
    /// up button hides at level 4, and repositionNow asks the grid to lay out the visible stars
    /// again.
    /// </summary>
    private void SetStars(int lv)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < lv; i++)
        {
            stars[i].gameObject.SetActive(true);
        }
        mBtnUp.gameObject.SetActive(lv != 4);
        starGrid.repositionNow = true;

    }

    /// <summary>
    /// Unregisters both the model observer and the timer so neither calls into this renderer after
    /// it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        mModel.RemoveObserver("DeleteColdTime", DeleteColdPosBack);
        UpdateManager.GetInstance().RemoveTimerHandler(UpdataCountDownTime);
    }
}



/// <summary>
/// Culture slot cell; empty slots show an add marker or a lock depending on GeneralsModel.maxNum.
/// </summary>
public class UIGeneralsCultureItemItemRenderer : UIItemRenderer
{
    private GeneralsModel mModel;
    private UIItemItemRenderer item;
    private UISprite mSpAdd;
    private UISprite mSpLock;

    protected override void Start()
    {
        mModel = ModelManager.GetModel<GeneralsModel>();
        item = UnityHelper.Get<UIItemItemRenderer>(transform, "ItemItemRender");
        // A click anywhere on the cell reports "clickItemData" with the raw data.
        UIEventListener.Get(gameObject).onClick = OnChooseItem;
        mSpAdd = UnityHelper.GetSprite(transform, "add");
        mSpLock = UnityHelper.GetSprite(transform, "lock");
        base.Start();
    }
    protected override void CommitData()
    {
        if (mData != null)
        {
            GeneralsCultureData value = mData as GeneralsCultureData;
            item.Data = value;
            // Empty means itemId 0 or below. With maxNum 3: empty pos 2 shows add, empty pos 4
            // shows lock, and a filled slot shows neither.
            mSpAdd.gameObject.SetActive(mModel.maxNum >= value.pos && value.itemId <= 0);
            mSpLock.gameObject.SetActive(mModel.maxNum < value.pos && value.itemId <= 0);
        }
    }

    private void OnChooseItem(GameObject go)
    {
        if (eventHandler != null)
        {
            eventHandler("clickItemData", mData);
        }
    }

}



/// <summary>
/// Item cell with a name from XmlEquip, an item icon and a count label.
/// </summary>
public class UIGeneralsCultureItemRenderer : UIItemRenderer
{
    private UILabel mLblName;
    private UILabel mLblCheng;
    private UIItemItemRenderer mItem;
    protected override void Start()
    {
        mLblName = UnityHelper.GetLabel(transform, "OneLevel");
        mLblCheng = UnityHelper.GetLabel(transform, "x");
        mItem = UnityHelper.Get<UIItemItemRenderer>(transform, "item");
        UIEventListener.Get(gameObject).onClick = ClickItem;
        base.Start();
    }
    protected override void CommitData()
    {
        if (mData != null)
        {
            ItemValue item = mData as ItemValue;
            // The name is looked up only for a positive item_id; otherwise the label keeps its
            // previous text.
            if (item.item_id > 0)
            {
                XmlEquip itemXml = XmlModel.Get<XmlEquip>(item.item_id);
                mLblName.text = itemXml.item_name;
            }
            mItem.Data = item;
            // Counts 1 and 0 are written out; any other count shows only "x".
            if (item.num == 1)
                mLblCheng.text = "x 1";
            else if (item.num == 0)
                mLblCheng.text = "x 0";
            else
                mLblCheng.text = "x";
        }
    }

    /// <summary>
    /// Reports "clickCultureItem" with the raw data on a click anywhere on the cell.
    /// </summary>
    private void ClickItem(GameObject go)
    {
        if (eventHandler != null)
        {
            eventHandler("clickCultureItem", mData);
        }
    }
}
