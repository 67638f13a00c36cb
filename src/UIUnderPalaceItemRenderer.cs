/*
 * Renders one palace list row from a PalaceMapValue. CommitData shows the icon and name from the
 * matching XmlMausolenumDungeon row, then shows one of two blocks: the "hava" block with entry
 * status, rewards and enter button, or the "null" block with unlock text. Clicking enter raises
 * "ClickEnterButton" for is_broken values other than 0, or when free_time is positive. When
 * is_broken is 0 and free_time is spent, the click goes through a purchase step that checks gold
 * and raises "BuyEnterPlace".
 */
using UnityEngine;

public class UIUnderPalaceItemRenderer : UIItemRenderer
{
    private UILabel mLblNum;
    private UILabel mLblAward;
    private UILabel mLblShow;
    private UIButton mBtnEnter;
    private UISprite mSpIcon;
    private PalaceMapValue data;
    private UIListContent mItemContent;

    private GameObject mHava;
    private GameObject mNull;
    private UILabel mLblName;

    protected override void Start()
    {
        mHava = UnityHelper.GetObject(transform, "hava");
        mNull = UnityHelper.GetObject(transform, "null");
        mSpIcon = UnityHelper.GetSprite(transform, "icon");
        mLblName = UnityHelper.GetLabel(transform, "hava/name");
        mLblShow = UnityHelper.GetLabel(mNull,"show");

        mLblNum = UnityHelper.GetLabel(mHava,"num");
        mLblAward = UnityHelper.GetLabel(mHava,"award");
        mLblAward.text = XmlModel.GetLanguage("task_reward");

        mBtnEnter = UnityHelper.GetButton(mHava,"enter");
        EventDelegate.Add(mBtnEnter.onClick, ClickEnter);
        UnityHelper.GetLabel(mBtnEnter, "Label").text = XmlModel.GetLanguage("under_enter");

        mItemContent = UnityHelper.Get<UIListContent>(mHava, "ScrollView/ListContent");
        // Reward cells in the nested list are drawn with the ItemItemRender prefab, one for each
        // string that setReward passes in.
        mItemContent.ItemRenderer = AssetManager.LoadAtModule("ItemItemRender", "Controls");
       
        base.Start();
    }

    protected override void CommitData()
    {
        if (mData != null)
        {
            data = mData as PalaceMapValue;
            XmlMausolenumDungeon xml = XmlModel.Get<XmlMausolenumDungeon>(data.mausoleum_id);
            // The sprite suffix is mausoleum_id minus 16020000, so id 16020003 shows "palace3".
            mSpIcon.spriteName = "palace" + (data.mausoleum_id - 16020000);
            mLblName.text = xml.name;
           
            // A positive lay_id selects the "hava" block; zero or less shows the "null" block.
            if (data.lay_id > 0)
            {
                mHava.gameObject.SetActive(true);
                mNull.gameObject.SetActive(false);
                setLabelData(data);
                string[] s = new string[2];
                // Each '|'-separated piece of the dungeon's rewards string becomes one reward
                // cell.
                s = xml.rewards.Split('|');
                setReward(s);       
            }
            else
            {
                mHava.gameObject.SetActive(false);
                mNull.gameObject.SetActive(true);
                // When the user is above the required level and pass is 0, only open_tips is
                // shown; otherwise the level requirement line comes first.
                if (GlobalModel.GetUser().level > xml.lv && data.pass == 0)
                {
                    mLblShow.text = xml.open_tips;
                }
                else 
                {
                    mLblShow.text = XmlModel.GetLanguage("under_lv") + xml.lv + "\n" + xml.open_tips;
                }
            }
        }
    }
    private void setLabelData(PalaceMapValue data)
    {
        // With is_broken 0 the label shows the remaining free entries or the next purchase price.
        // Values 1 and 2 show fixed status texts, and any other value leaves the label unchanged.
        switch (data.is_broken)
        {
            case 0:
                if (data.free_time > 0)
                {
                    mLblNum.text =  XmlModel.GetLanguage("under_free") + data.free_time;
                }
                else if (data.buy_proc >= 0)
                {
                    // The price comes from XmlMausolenumBuy row buy_proc + 1, so buy_proc 0 reads
                    // row 1. From buy_proc 3 on, the price text is replaced by the limit message.
                    XmlMausolenumBuy buyXml = XmlModel.Get<XmlMausolenumBuy>(data.buy_proc + 1);
                    mLblNum.text = string.Format(XmlModel.GetLanguage("under_cost"), buyXml.buy_price);
                    if (data.buy_proc >= 3)
                    {
                        mLblNum.text = XmlModel.GetLanguage("under_overTime");
                    }
                }
                break;
            case 1:
                mLblNum.text = XmlModel.GetLanguage("under_jinxing");
                break;
            case 2:
                mLblNum.text = XmlModel.GetLanguage("under_finish");
                break;
            default:
                break;
        }
    }

    private void setReward(string[] str)
    {
        ListCollection dataList = new ListCollection();
        for (int i = 0; i < str.Length; i++)
        {
            dataList.Add(str[i]);
        }
        mItemContent.DataProvider = dataList;
    }

    private void ClickEnter()
    {
        // is_broken 1, and every value other than 0, enters directly; only 0 goes on to check free
        // entries and purchases.
        if (data.is_broken == 1)
        {
            if (this.eventHandler != null)
                this.eventHandler("ClickEnterButton", mData);
        }
        else if (data.is_broken == 0)
        {
            if (data.free_time > 0)
            {
                if (this.eventHandler != null)
                    this.eventHandler("ClickEnterButton", mData);
            }
            else if (data.buy_proc >= 0)
            {
                // Purchases are allowed while buy_proc is below 3; at 3 or more the limit message
                // is shown instead.
                if (data.buy_proc < 3)
                {
                    XmlMausolenumBuy buyXml = XmlModel.Get<XmlMausolenumBuy>(data.buy_proc + 1);

                    // When SettingConfig.isOpenGold is set, the price is confirmed in an Alert
                    // whose result reaches OnConfirm; otherwise OnConfirm(1) runs straight away as
                    // if confirmed.
                    if (SettingConfig.isOpenGold)
                    {
                        Alert.Show(string.Format(XmlModel.GetLanguage("under_tip"), buyXml.buy_price), string.Empty, 3u, null, OnConfirm);
                    }
                    else
                    {
                        OnConfirm(1);
                    }
                }
                else
                {
                    LabelAlert.Show(XmlModel.GetLanguage("under_over"));
                }
            }
        }
        else
        {
            if (this.eventHandler != null)
                this.eventHandler("ClickEnterButton", mData);
        }
    }
    private void OnConfirm(uint type)
    {
        // Only result 1 continues. The price is looked up again from buy_proc and compared with
        // the user's gold; "BuyEnterPlace" is raised if the gold covers it, and otherwise the
        // "2_3" language text is shown.
        if (type == 1)
        {
            XmlMausolenumBuy buyXml = XmlModel.Get<XmlMausolenumBuy>(data.buy_proc + 1);

            if (GlobalModel.GetUser().gold >= buyXml.buy_price)
            {
                if (this.eventHandler != null)
                    this.eventHandler("BuyEnterPlace", mData);
            }
            else
            {
                LabelAlert.Show(XmlModel.GetLanguage("2_3"));
            }
        }
    }
}
