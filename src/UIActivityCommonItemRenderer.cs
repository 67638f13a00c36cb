/*
 * Shared list-row renderer for several activity views. CommitData picks a branch by the runtime
 * type of mData and fills the title, the reward list and, for some types, a progress label. The
 * button state comes from SetButton's 0/1/2 code. ClickGetAward sends an event chosen by the same
 * type checks back through eventHandler, and clicking a reward item opens ItemDescPopup.
 */
using UnityEngine;

public class UIActivityCommonItemRenderer : UIItemRenderer
{
    protected UILabel mLblTitle;
    
    protected UIButton mBtnGet;
    
    protected UILabel mLblGet;
    
    protected UILabel mLblPro;
    
    protected UIListContent mList;
    
    //初始化
    protected override void Start()
    {
        mLblTitle = UnityHelper.GetLabel(transform, "lbTitle");
        
        mBtnGet = UnityHelper.GetButton(transform, "btnGet");
        EventDelegate.Add(mBtnGet.onClick, ClickGetAward);

        mLblGet = UnityHelper.GetLabel(mBtnGet, "Label");
        
        mLblPro = UnityHelper.GetLabel(transform, "lbProgress");
        
        mList = UnityHelper.Get<UIListContent>(transform, "ItemPanel/ScrollView/ListContent");
        // Every reward list uses the shared ItemItemRender prefab; its item clicks go to
        // ShowItemDesc.
        mList.ItemRenderer = AssetManager.LoadAtModule("ItemItemRender", "Controls");
        
        mList.eventHandler = ShowItemDesc;
        
        base.Start();
    }
    
    //数据刷新
    protected override void CommitData()
    {
        if (mData != null)
        {
            // The title key depends on activityNum: 1 gives activity_pay and anything else
            // activity_cost. Progress reads current over target, so gold 300 against a tier of
            // 1000 shows "(300/1000)".
            if (mData is PayAccActivityListData)
            {
                PayAccActivityListData value = mData as PayAccActivityListData;
                
                mLblTitle.text = string.Format(XmlModel.GetLanguage(value.activityNum == 1 ? "activity_pay" : "activity_cost"), value.value.gold);
                
                ListCollection coll = new ListCollection();
                
                for (int i = 0; i < value.value.reward.Length; i++)
                {
                    coll.Add(value.value.reward[i]);
                }
                
                mList.DataProvider = coll;
                SetButton(value.value.has);
                
                mLblPro.text = "(" + value.gold.ToString() + "/" + value.value.gold.ToString() + ")";
            }
            else if (mData is DayAccPayRewardDayValue)
            {
                // This branch sets no progress text, so mLblPro keeps whatever it showed before.
                DayAccPayRewardDayValue value = mData as DayAccPayRewardDayValue;
                
                mLblTitle.text = string.Format(XmlModel.GetLanguage("activity_daypay"), value.gold);
                
                ListCollection coll = new ListCollection();
                
                for (int i = 0; i < value.award.Length; i++)
                {
                    coll.Add(value.award[i]);
                }
                
                mList.DataProvider = coll;
                SetButton(value.can_get);
            }
            else if (mData is DayAccPayRewardDayData)
            {
                // This is the Data wrapper of the daily-pay row: the reward and target come from
                // its inner value, and its own gold is the current amount shown in the progress
                // text.
                DayAccPayRewardDayData value = mData as DayAccPayRewardDayData;
                
                mLblTitle.text = string.Format(XmlModel.GetLanguage("activity_daypay"), value.value.gold);
                
                ListCollection coll = new ListCollection();
                
                for (int i = 0; i < value.value.award.Length; i++)
                {
                    coll.Add(value.value.award[i]);
                }
                
                mList.DataProvider = coll;
                SetButton(value.value.can_get);
                
                mLblPro.text = "(" + value.gold.ToString() + "/" + value.value.gold.ToString() + ")";
            }
            else if (mData is DayAccPayRewardAccDayValue)
            {
                // The title is formatted with the day count; there is no progress text.
                DayAccPayRewardAccDayValue value = mData as DayAccPayRewardAccDayValue;
                
                mLblTitle.text = string.Format(XmlModel.GetLanguage("activity_leiji"), value.day);
                
                ListCollection coll = new ListCollection();
                
                for (int i = 0; i < value.award.Length; i++)
                {
                    coll.Add(value.award[i]);
                }
                
                mList.DataProvider = coll;
                SetButton(value.has);
            }
            else if (mData is ContinuePayRewardListValue)
            {
                ContinuePayRewardListValue value = mData as ContinuePayRewardListValue;
                
                mLblTitle.text = string.Format(XmlModel.GetLanguage("activity_continuePay"), value.day);
                
                ListCollection coll = new ListCollection();
                
                for (int i = 0; i < value.reward.Length; i++)
                {
                    coll.Add(value.reward[i]);
                }
                
                mList.DataProvider = coll;
                SetButton(value.has);
            }
            else if (mData is ContinuePayRewardListData)
            {
                // Progress here compares days, for example 2 of 5 consecutive days shows "(2/5)".
                ContinuePayRewardListData value = mData as ContinuePayRewardListData;
                
                mLblTitle.text = string.Format(XmlModel.GetLanguage("activity_continuePay"), value.value.day);
                
                ListCollection coll = new ListCollection();
                
                for (int i = 0; i < value.value.reward.Length; i++)
                {
                    coll.Add(value.value.reward[i]);
                }
                
                mList.DataProvider = coll;
                SetButton(value.value.has);
                
                mLblPro.text = "(" + value.day.ToString() + "/" + value.value.day.ToString() + ")";
            }
            else if (mData is DaySevenListValue)
            {
                DaySevenListValue value = mData as DaySevenListValue;
                
                ListCollection coll = new ListCollection();
                for (int i = 0; i < value.award.Length; i++)
                {
                    coll.Add(value.award[i]);
                }
                
                mList.DataProvider = coll;
                mLblTitle.text = string.Format(XmlModel.GetLanguage("activity_title"), value.day);
                // The seven-day row sets no progress text; its flag uses SetButton's 0/1/2 codes.
                SetButton(value.flag);
            }
            else if (mData is LevelAwardValue)
            {
                LevelAwardValue value = Data as LevelAwardValue;
                mLblTitle.text = string.Format(XmlModel.GetLanguage("activity_lv_package_item_title"), value.level);
                ListCollection coll = new ListCollection();
                for (int i = 0; i < value.award.Length; i++)
                {
                    coll.Add(value.award[i]);
                }
                mList.DataProvider = coll;
                SetButton(value.flag);
                // Progress compares the current user's level with the reward level, for example
                // level 12 against 20 shows "(12/20)".
                mLblPro.text = "(" + GlobalModel.GetUser().level.ToString() + "/" + value.level.ToString() + ")";
            }
        }
    }
    
    //设置按钮形态,0表示未完成，1表示可领取，2代表已领取
    protected void SetButton(int flag)
    {
        // Values other than 0, 1 and 2 leave the label and the button as they were.
        switch (flag)
        {
            case 0:
                mLblGet.text = XmlModel.GetLanguage("activity_canget");
                mBtnGet.isEnabled = false;
                break;
            case 1:
                mLblGet.text = XmlModel.GetLanguage("activity_canget");
                mBtnGet.isEnabled = true;
                break;
            case 2:
                mLblGet.text = XmlModel.GetLanguage("activity_get");
                mBtnGet.isEnabled = false;
                break;
        }
    }
    
    //领取奖励按钮回调
    private void ClickGetAward()
    {
        AudioManager.PlayButtonSound();
        
        if (eventHandler != null)
        {
            // DayAccPayRewardDayData, ContinuePayRewardListData and a plain PayAcc value take
            // different paths here. The two Data types send their inner value.
            if (mData is PayAccActivityListData)
            {
                PayAccActivityListData value = mData as PayAccActivityListData;
                // Every pay-type row sends the same event name, so the owner has to tell them
                // apart by the type of the object it receives.
                eventHandler("GetCumulativePayAward", value);
            }
            else if (mData is DayAccPayRewardDayValue)
            {
                DayAccPayRewardDayValue value = mData as DayAccPayRewardDayValue;
                eventHandler("GetCumulativePayAward", value);
            }
            else if (mData is DayAccPayRewardDayData)
            {
                DayAccPayRewardDayData value = mData as DayAccPayRewardDayData;
                eventHandler("GetCumulativePayAward", value.value);
            }
            else if (mData is DayAccPayRewardAccDayValue)
            {
                DayAccPayRewardAccDayValue value = mData as DayAccPayRewardAccDayValue;
                eventHandler("GetCumulativePayAward", value);
            }
            else if (mData is ContinuePayRewardListValue)
            {
                ContinuePayRewardListValue value = mData as ContinuePayRewardListValue;
                eventHandler("GetCumulativePayAward", value);
            }
            else if (mData is ContinuePayRewardListData)
            {
                ContinuePayRewardListData value = mData as ContinuePayRewardListData;
                eventHandler("GetCumulativePayAward", value.value);
            }
            else if (mData is DaySevenListValue)
            {
                // Seven-day rows reuse the sign-in event name and pass the row data unchanged.
                eventHandler("GetDaySignAward", mData);
            }
            else if (mData is LevelAwardValue)
            {
                // Level rows send Select with the LevelAwardValue, matching the event name the
                // bundled-sale renderer uses for buying.
                eventHandler("Select", mData as LevelAwardValue);
            }
        }
    }
    
    
    //显示物品详情
    private void ShowItemDesc(string type, object data)
    {
        // Only CommonRewardValue items open a detail popup; any other data is ignored.
        if (data is CommonRewardValue)
        {
            CommonRewardValue item = data as CommonRewardValue;
            
            ItemDescPopup.Show(item);
        }
    }
}
